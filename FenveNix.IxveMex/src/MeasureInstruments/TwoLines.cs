using System;
using System.Drawing;
using System.Collections.Generic;
using FenveNix.IxveMex;


namespace FenveNix.IxveMex.MeasureInstruments
{
	/// <summary>
	/// Access to two lines measure instrument
	/// </summary>
	public class TwoLines : MeasureInstrument
	{
		#region "Private variables"

        #region " Class ID (for the class description) "
        internal static class ID
        {
            public const string P1 = "P1";
            public const string P2 = "P2";
            public const string Q1 = "Q1";
            public const string Q2 = "Q2";
            public const string X = "X";
            /// <summary>
            /// The properties Length1 and Length2 are exchanged with the engine under the keys d1
            /// and d2.
            /// </summary>
            public const string s1 = "d1";
            public const string s2 = "d2";
            public const string a = "a";
            public const string MathAngle = "MathAngle";
            public const string ColorLine = "ColorLine";
            public const string ColorHandleLine1 = "ColorHandleLine1";
            public const string ColorHandleLine2 = "ColorHandleLine2";
        }
        #endregion

		private ScreenCoordinate m_P1;
		private ScreenCoordinate m_P2;
		private ScreenCoordinate m_Q1;
		private ScreenCoordinate m_Q2;
		private ScreenCoordinate m_X;
		private MeasureValue m_Length1;
		private MeasureValue m_Length2;
		private MeasureValue m_Angle;
		private MeasureValue m_MathAngle;
		private Color m_ColorLine;
		private Color m_ColorHandleLine1;
		private Color m_ColorHandleLine2;
		#endregion

		#region "Properties"
		/// <summary>
		/// End point 1 of first line
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate P1
		{
			get { return m_P1; }
			set { m_P1 = value; }
		}
		/// <summary>
		/// End point 2 of first line
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate P2
		{
			get { return m_P2; }
			set { m_P2 = value; }
		}
		/// <summary>
		/// End point 1 of second line
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate Q1
		{
			get { return m_Q1; }
			set { m_Q1 = value; }
		}
		/// <summary>
		/// End point 2 of second line
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate Q2
		{
			get { return m_Q2; }
			set { m_Q2 = value; }
		}
		/// <summary>
		/// Point where the two lines cross
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate X
		{
			// X, the lengths and the angles are results computed by the engine; they are read in
			// Update and never sent back.
			get { return m_X; }
		}
		/// <summary>
		/// Length of first line in Measure-System units
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public MeasureValue Length1
		{
			get { return m_Length1; }
		}
		/// <summary>
		/// Length of second line in Measure-System units
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public MeasureValue Length2
		{
			get { return m_Length2; }
		}
		/// <summary>
		/// Angle between the two lines (in degrees)
		/// </summary>
		public MeasureValue Angle
		{
			get { return m_Angle; }
		}
		/// <summary>
		/// Angle between the two lines (in degrees) measured mathematically (0 = positive X-axis, counter clock wise)
		/// </summary>
		public MeasureValue MathAngle
		{
			get { return m_MathAngle; }
		}
		/// <summary>
		/// Color used for drawing this measurement
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color ColorLine
		{
			get { return m_ColorLine; }
			set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); }
		}
		/// <summary>
		/// Color used to draw handles on the first line
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color ColorHandleLine1
		{
			get { return m_ColorHandleLine1; }
			set { UpdateData(ID.ColorHandleLine1, m_ColorHandleLine1, value, ref m_ColorHandleLine1); }
		}
		/// <summary>
		/// ColoR used to draw handles on the second line
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color ColorHandleLine2
		{
			get { return m_ColorHandleLine2; }
			set { UpdateData(ID.ColorHandleLine2, m_ColorHandleLine2, value, ref m_ColorHandleLine2); }
		}
		#endregion

		#region "Methods"
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent">Parent object as EngineAccess</param>
		/// <remarks></remarks>
		public TwoLines(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			// Construction throws unless the parent reports the pro version, so no TwoLines object
			// exists otherwise.
			Parent.ThrowExceptionIfNotProVersion();

            m_Type = eType.TwoLines;

			m_P1 = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_P2 = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_Q1 = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_Q2 = new ScreenCoordinate(this, 0, 0, 0, 0);
			// The crossing point is registered with this instrument as parent, but
			// CoordinateChanged below does not handle it, since it is not sent to the engine.
			m_X = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_Length1 = new MeasureValue(0, "");
			m_Length2 = new MeasureValue(0, "");
			m_MathAngle = new MeasureValue(0, "");
			m_Angle = new MeasureValue( 0, "");
			m_ColorLine = Color.Black;
			m_ColorHandleLine1 = Color.LightGreen;
			m_ColorHandleLine2 = Color.DarkGreen;
		}

		/// <summary>
		/// Updates all data in this object for the given array of description-lines.
		/// </summary>
		/// <param name="Description">Description of values as return by the engine</param>
		/// <remarks></remarks>
		public override void Update(string[] Description)
		{
			base.Update(Description);
			
			Property.Get(Description, ID.ColorLine, ref m_ColorLine);
			Property.Get(Description, ID.ColorHandleLine1, ref m_ColorHandleLine1);
			Property.Get(Description, ID.ColorHandleLine2, ref m_ColorHandleLine2);
			// Property.Get takes the point by reference, so the stored ScreenCoordinate may be
			// replaced or updated during this call.
			Property.Get(Description, ID.P1, ref m_P1);
			Property.Get(Description, ID.P2, ref m_P2);
			Property.Get(Description, ID.Q1, ref m_Q1);
			Property.Get(Description, ID.Q2, ref m_Q2);
			Property.Get(Description, ID.s1, ref m_Length1);
			Property.Get(Description, ID.s2, ref m_Length2);
			Property.Get(Description, ID.a, ref m_Angle);
			Property.Get(Description, ID.MathAngle, ref m_MathAngle);
			Property.Get(Description, ID.X, ref m_X);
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

			Property.Add(Description, ID.ColorLine, ColorLine);
			Property.Add(Description, ID.ColorHandleLine1, ColorHandleLine1);
			Property.Add(Description, ID.ColorHandleLine2, ColorHandleLine2);
			Property.Add(Description, ID.P1, P1, CoordType);
			Property.Add(Description, ID.P2, P2, CoordType);
			Property.Add(Description, ID.Q1, Q1, CoordType);
			Property.Add(Description, ID.Q2, Q2, CoordType);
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

			// Each of the four end points is checked in turn; only the one owning the changed
			// coordinate updates its key.
			UpdateCoordinate(P1, ID.P1, ref coord);
			UpdateCoordinate(P2, ID.P2, ref coord);
			UpdateCoordinate(Q1, ID.Q1, ref coord);
			UpdateCoordinate(Q2, ID.Q2, ref coord);
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			// Output example: name, numeric type, GUID, then the two lengths and the angle, such
			// as "l1=5 mm l2=3 mm a=45".
			return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") " +
				"l1=" + Length1.ToString() + " " +
				"l2=" + Length2.ToString() + " " +
				"a=" + Angle.ToString();
		}
		#endregion
	}
}
