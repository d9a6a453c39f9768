using System;
using System.Drawing;
using System.Collections.Generic;

namespace FenveNix.IxveMex.Scales
{
	/// <summary>
	/// Access to polar coordinate scale
	/// </summary>
	public class ScalePolarCoordinates : ScaleBase
	{
		#region "Private variables"


        #region " Class ID (for the class description) "
        /// <summary>
        /// These strings are the keys used in the key-value description exchanged with the engine,
        /// so renaming one breaks reading and writing of that setting.
        /// </summary>
        internal static class ID
        {
            public const string Origin = "Origin";
            public const string X1 = "X1";
            public const string X2 = "X2";
            public const string ReferenceLineOrigin = "ReferenceLineOrigin";
            public const string ReferenceLineValue1 = "ReferenceLineValue1";
            public const string ReferenceLineValue2 = "ReferenceLineValue2";
            public const string AngleOriginOffset = "AngleOriginOffset";
            public const string AngleCounterClockWise = "AngleCounterClockWise";
            public const string AngleInterval = "AngleInterval";
            public const string ScaleType = "ScaleType";
            public const string ShowGrid = "ShowGrid";
            public const string ColorLine = "ColorLine";
        }
        #endregion

		private ScreenCoordinate m_Origin;
		private ScreenCoordinate m_X1;
		private ScreenCoordinate m_X2;
		private double m_OriginValue;
		private double m_ReferenceLineValue1;
		private double m_ReferenceLineValue2;
		private double m_AngleOriginOffset;
		private bool m_AngleCounterClockWise;
		private eAngleInterval m_AngleInterval;
		private eScaleType m_ScaleType;
		private bool m_ShowGrid;
		private Color m_ColorLine;
		#endregion

		#region "Properties"
		/// <summary>
		/// Origin point of polar coordinate system
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate Origin
		{
			get { return m_Origin; }
		}
		/// <summary>
		/// Reference point for distance = 0
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate X1
		{
			get { return m_X1; }
			set { UpdateData(ID.X1, m_X1, value, ref m_X1 ); }
		}
		/// <summary>
		/// Second reference point on the polar scale
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate X2
		{
			get { return m_X2; }
			set { UpdateData(ID.X2, m_X2, value, ref m_X2 ); }
		}
		/// <summary>
		/// Value for the origin on this scale (where m_X1 is located)
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public double OriginValue
		{
			get { return m_OriginValue; }
			set { m_OriginValue = value; }
		}
		/// <summary>
		/// Value for the reference line on this scale (where m_X1 is located) - for linear scales only
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public double ReferenceLineValue1
		{
			get { return m_ReferenceLineValue1; }
			set { m_ReferenceLineValue1 = value; }
		}
		/// <summary>
		/// Value for the reference line on this scale (where m_X1 is located) - for logarithmic scales only
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public double ReferenceLineValue2
		{
			get { return m_ReferenceLineValue2; }
			set { m_ReferenceLineValue2 = value; }
		}
		/// <summary>
		/// Offset value for origin of this scale
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public double AngleOriginOffset
		{
			get { return m_AngleOriginOffset; }
			set { m_AngleOriginOffset = value; }
		}
		/// <summary>
		/// 'True' if the angle increments are opposed tot he clock-wise direction
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool AngleCounterClockWise
		{
			get { return m_AngleCounterClockWise; }
			set { m_AngleCounterClockWise = value; }
		}
		/// <summary>
		/// Increment for angle values
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public eAngleInterval AngleInterval
		{
			get { return m_AngleInterval; }
			set { m_AngleInterval = value; }
		}
		/// <summary>
		/// Type of scale to use
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public eScaleType ScaleType
		{
			get { return m_ScaleType; }
			set { m_ScaleType = value; }
		}
		/// <summary>
		/// 'True' if measurement grid is shown
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool ShowGrid
		{
			get { return m_ShowGrid; }
			set { m_ShowGrid = value; }
		}
		/// <summary>
		/// Color used for drawing the measurement
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color ColorLine
		{
			get { return m_ColorLine; }
			set { m_ColorLine = value; }
		}
		#endregion

		#region "Public constants"
		/// <summary>
		/// Angle scale interval
		/// </summary>
		/// <remarks></remarks>
		public enum eAngleInterval
		{
			/// <summary>0..360 degrees</summary>
			Interval_0to360,
			/// <summary>-180..180 degrees</summary>
			Interval_180to180
		}
		/// <summary>
		/// Scale Type
		/// </summary>
		/// <remarks></remarks>
		public enum eScaleType
		{
			/// <summary>
			/// Linear scale (distance from origin is linearily proportional to scale-value)
			/// </summary>
			Linear = 1,
			/// <summary>
			/// Log scale: factor at Y1 = (factor at Y2) ^ (m_ReferenceLineValue1 - m_ReferenceLineValue2)
			/// </summary>
			Logarithmic = 3
		}
		#endregion


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent">Parent object as EngineAccess</param>
		/// <remarks></remarks>
		public ScalePolarCoordinates(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			Parent.ThrowExceptionIfNotProVersion();

			m_Type = eType.PolarCoordinates;
			// Coordinates are created with no parent element, so changing their X or Y never
			// triggers CoordinateChanged on this scale.
			m_Origin = new ScreenCoordinate(null, 0, 0, 0, 0);
			m_X1 = new ScreenCoordinate(null, 0, 0, 0, 0);
			m_X2 = new ScreenCoordinate(null, 0, 0, 0, 0);
			// Defaults give the two reference values different magnitudes (1 and 10) so a
			// logarithmic scale has a usable ratio before the engine supplies real values.
			m_ReferenceLineValue1 = 1;
			m_ReferenceLineValue2 = 10;
			m_ScaleType = eScaleType.Linear;
			m_ShowGrid = false;
			m_ColorLine = Color.Red;
		}

		/// <summary>
		/// Updates all data in this object for the given array of description-lines.
		/// </summary>
		/// <param name="Description">Description of values as return by the engine</param>
		/// <remarks></remarks>
		public override void Update(string[] Description)
		{
			base.Update(Description);

			// The origin value travels under the key ReferenceLineOrigin, not under Origin, which
			// is the key for the origin point.
			Property.Get(Description, ID.ReferenceLineOrigin, ref m_OriginValue);
			Property.Get(Description, ID.ReferenceLineValue1, ref m_ReferenceLineValue1);
			Property.Get(Description, ID.ReferenceLineValue2, ref m_ReferenceLineValue2);
			Property.Get(Description, ID.AngleOriginOffset, ref m_AngleOriginOffset);
			Property.Get(Description, ID.AngleCounterClockWise, ref m_AngleCounterClockWise);
			// One integer is reused for both enum keys, each time starting at the current value,
			// so a key absent from the description keeps it.
			Int32 i = (Int32)m_AngleInterval;
			Property.Get(Description, ID.AngleInterval, ref i);
			// The number is cast without a range check, so an unknown value from the engine
			// becomes an undefined enum member.
			m_AngleInterval = (eAngleInterval)i;
			i = (Int32)m_ScaleType;
			Property.Get(Description, ID.ScaleType, ref i);
			m_ScaleType = (eScaleType)i;
			// The origin point is read here but never written back in GetDescriptionTagList, so it
			// is only reported by the engine.
			Property.Get(Description, ID.Origin, ref m_Origin);
			Property.Get(Description, ID.X1, ref m_X1);
			Property.Get(Description, ID.X2, ref m_X2);
			Property.Get(Description, ID.ShowGrid, ref m_ShowGrid);
			Property.Get(Description, ID.ColorLine, ref m_ColorLine);
		}

		/// <summary>
		/// Returns a description of this screen-element which can be set to the engine
		/// </summary>
		/// <param name="CoordType">WHich type of coordinates are used for calculation</param>
		/// <param name="Description">Reference to the string-array which will containt the description after execution</param>
		/// <remarks></remarks>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description)
		{
			// Keys are appended after the base class keys, so the base part of the description
			// always comes first.
			base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ReferenceLineOrigin, OriginValue);
            Property.Add(Description, ID.ReferenceLineValue1, ReferenceLineValue1);
            Property.Add(Description, ID.ReferenceLineValue2, ReferenceLineValue2);
            Property.Add(Description, ID.AngleOriginOffset, AngleOriginOffset);
            Property.Add(Description, ID.AngleCounterClockWise, AngleCounterClockWise);
            // Enums are sent as their underlying number converted to double, matching the integer
            // read back in Update.
            Property.Add(Description, ID.AngleInterval, Convert.ToInt32(AngleInterval));
            Property.Add(Description, ID.ScaleType, Convert.ToInt32(ScaleType));
            // Points are written in the coordinate kind chosen by CoordType, so the engine reads
            // either screen or absolute values for X1 and X2.
            Property.Add(Description, ID.X1, X1, CoordType);
            Property.Add(Description, ID.X2, X2, CoordType);
            Property.Add(Description, ID.ShowGrid, ShowGrid);
            Property.Add(Description, ID.ColorLine, ColorLine);
        }
            
		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			return "Polar Coordinates";
		}
	}
}
