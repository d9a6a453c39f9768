using System;
using System.Drawing;
using System.Collections.Generic;
using FenveNix.IxveMex;



namespace FenveNix.IxveMex.MeasureInstruments
{
	/// <summary>
	/// Access to a markerpoint object
	/// </summary>
	public class MarkerPoint : MeasureInstrument
	{
		#region "Private variables"

        #region " Class ID (for the class description) "
        internal static class ID
        {
            public const string P = "P";
            /// <summary>
            /// The point color is exchanged under the key ColorHandle, not under a key named after
            /// ColorPoint.
            /// </summary>
            public const string ColorHandle = "ColorHandle";
            public const string SinglePointDefinitionMode = "SinglePointDefinitionMode";
        }
        #endregion

		private ScreenCoordinate m_P;
		private Color m_ColorPoint;
		private bool m_SinglePointDefinitionMode;
		private MeasureValue m_X;
		private MeasureValue m_Y;
		#endregion

		#region "Properties"
		/// <summary>
		/// Point's position
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate P
		{
			get { return m_P; }
			// Replacing P does not notify the engine; only the color goes through UpdateData.
			set { m_P = value; }
		}
		/// <summary>
		/// Color used to draw this object
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color ColorPoint
		{
			get { return m_ColorPoint; }
			set { UpdateData(ID.ColorHandle, m_ColorPoint, value, ref m_ColorPoint); }
		}
		/// <summary>
		/// 'True' if only a single point was defined during last definition mode
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool SinglePointDefinitionMode
		{
			// Read-only here; the value comes from the engine in Update and is never sent back.
			get { return m_SinglePointDefinitionMode; }
		}
		/// <summary>
		/// X position in the units of the current coordinate system
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public MeasureValue X
		{
			// X and Y are null until the first Update call.
			get { return m_X; }
		}
		/// <summary>
		/// Y position in the units of the current coordinate system
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public MeasureValue Y
		{
			get { return m_Y; }
		}
		#endregion

		#region "Methods"
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent">Parent object as EngineAccess</param>
		/// <remarks></remarks>
		public MarkerPoint(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			// No pro version check here, unlike TwoLines and Polyline.
			m_Type = eType.MarkerPoint;
			m_P = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_SinglePointDefinitionMode = false;
			m_ColorPoint = Color.Red;
		}

		/// <summary>
		/// Updates all data in this object for the given array of description-lines.
		/// </summary>
		/// <param name="Description">Description of values as return by the engine</param>
		/// <remarks></remarks>
		public override void Update(string[] Description)
		{
			base.Update(Description);

			Property.Get(Description,ID.ColorHandle,ref m_ColorPoint);
			Property.Get(Description,ID.SinglePointDefinitionMode,ref m_SinglePointDefinitionMode);
			Property.Get(Description,ID.P,ref m_P);
			// X and Y are taken on every Update from the position in the current coordinate
			// system, with its unit.
			m_X = m_P.CoordinateSystem.X;
			m_Y = m_P.CoordinateSystem.Y;
		}

		/// <summary>
		/// Returns a description of this screen-element which can be set to the engine
		/// </summary>
		/// <param name="CoordType">WHich type of coordinates are used for calculation</param>
		/// <param name="Description">Reference to the string-array which will containt the description after execution</param>
		/// <remarks></remarks>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);

			Property.Add(Description,ID.ColorHandle,ColorPoint);
			Property.Add(Description,ID.P,P, CoordType);
		}

		/// <summary>
		/// Function which is called every time one of the coordinates associated to this object has been changed.
		/// This can be used to override automatic coordinate conversion-calculations
		/// </summary>
		/// <param name="coord">Coordinate object which has been changed.</param>
		/// <remarks></remarks>
		public override void CoordinateChanged(Coordinate coord)
		{
			base.CoordinateChanged(coord);

			// Only the single point P is checked for the changed coordinate.
			UpdateCoordinate(P, ID.P, ref coord);
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") " +
				"P(" + m_P.Absolute.X.ToString() + "/" + m_P.Absolute.Y.ToString() + ")";
		}
		#endregion
	}
}
