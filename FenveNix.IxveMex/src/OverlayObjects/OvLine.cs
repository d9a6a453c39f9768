using System;
using System.Drawing;
using System.Collections.Generic;


namespace FenveNix.IxveMex.OverlayObjects
{
	/// <summary>
	/// Access to connecting line overlay
	/// </summary>
	public class OvLine : OverlayObject
	{
		#region "Private variables"

        #region " Class ID (for the class description) "
        /// <summary>
        /// Keys used in the description exchanged with the engine; they must match the engine's
        /// names exactly.
        /// </summary>
        internal static class ID
        {
            public const string A = "A";
            public const string B = "B";
            public const string HandleStyle = "HandleStyle";
            public const string HandleSize = "HandleSize";
            public const string Color = "Color";
        }
        #endregion

		private ScreenCoordinate m_A;
		private ScreenCoordinate m_B;
		private Color m_Color;
		private int m_HandleSize;
		private ePointStyle m_HandleStyle;
		#endregion

		#region "Properties"
		/// <summary>
		/// First end point
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate A
		{
			get { return m_A; }
			// Setting A or B sends the changed coordinate to the engine, like Color, HandleSize
			// and HandleStyle.
			set { UpdateData(ID.A, m_A, value, ref m_A); }
		}
		/// <summary>
		/// Second end point
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate B
		{
			get { return m_B; }
			set { UpdateData(ID.B, m_B, value, ref m_B); }
		}
		/// <summary>
		/// Color of the line represnetation
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color Color
		{
			get { return m_Color; }
			set { UpdateData(ID.Color, m_Color, value, ref m_Color); }
		}
		/// <summary>
		/// Half size for the handles of the connecting line
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public int HandleSize
		{
			get { return m_HandleSize; }
			set { UpdateData(ID.HandleSize, m_HandleSize, value, ref m_HandleSize); }
		}
		/// <summary>
		/// Style of drawing overlay object's handles
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ePointStyle HandleStyle
		{
			get { return m_HandleStyle; }
			set { UpdateData(ID.HandleStyle, m_HandleStyle, value, ref m_HandleStyle); }
		}
		#endregion

		#region "Methods"
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent">Parent object as EngineAccess</param>
		/// <remarks></remarks>
		public OvLine(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			m_Type = eType.Line;
			// End points are registered with this overlay as parent, so any change to their X or Y
			// calls CoordinateChanged below.
			m_A = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_B = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_HandleStyle = ePointStyle.Circle;
			m_Color = Color.Red;
			m_HandleSize = 4;
		}

		/// <summary>
		/// Updates all data in this object for the given array of description-lines.
		/// </summary>
		/// <param name="Description">Description of values as return by the engine</param>
		/// <remarks></remarks>
		public override void Update(string[] Description)
		{
			base.Update(Description);

			Property.Get(Description,ID.Color,ref m_Color);
			Property.Get(Description,ID.HandleSize,ref m_HandleSize);
			Property.Get(Description,ID.HandleStyle,ref m_HandleStyle);
			Property.Get(Description,ID.A, ref m_A);
			Property.Get(Description,ID.B, ref m_B);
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

			Property.Add(Description,ID.Color,Color);
			// HandleSize is sent as a double although it is stored as an int.
			Property.Add(Description,ID.HandleSize,m_HandleSize);
			Property.Add(Description,ID.HandleStyle,m_HandleStyle);
			Property.Add(Description,ID.A,A, CoordType);
			Property.Add(Description,ID.B,B, CoordType);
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

			// Each point is checked against the changed coordinate so that only the matching key,
			// A or B, is updated.
			UpdateCoordinate(A, ID.A, ref coord);
			UpdateCoordinate(B, ID.B, ref coord);
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			// Output example: type name, numeric type in brackets, GUID in parentheses, then the
			// absolute position of A such as "P(10/20)".
			return Type.ToString() + " [" + ((int)Type).ToString() + "] (" + GUID + ") " +
				"P(" + m_A.Absolute.X.ToString() + "/" + m_A.Absolute.Y.ToString() + ")";
		}
		#endregion
	}
}
