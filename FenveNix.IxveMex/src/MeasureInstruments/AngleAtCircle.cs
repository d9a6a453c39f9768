/*
 * Holds a circle measurement with an angle: three points on a circle, two angle points, six
 * measured results, and line and handle colours. Update reads every one of these fields from a
 * description array, each under its own key. GetDescriptionTagList writes back only the colours
 * and the five points, so radius, circumference, area, the two lengths and the angle only ever
 * come in. CoordinateChanged passes each incoming coordinate to all five points together with
 * their indexed keys. All three methods share the ID keys and assume arrays of exactly three and
 * two points.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
	public class AngleAtCircle : MeasureInstrument
	{
		#region Properties
		/// <summary>
		/// The constructor sizes this array to three, and every loop indexes 0 to 2, so an array
		/// assigned through the setter needs at least three entries.
		/// </summary>
		private ScreenCoordinate[] m_PointOnCircle;
		/// <summary>
		/// Indexed 0 and 1 by every loop, so an assigned array needs at least two entries.
		/// </summary>
		private ScreenCoordinate[] m_PointForAngle;
		/// <summary>
		/// These six results have no setters; only Update replaces them, from keys r, U, A, s1, s2
		/// and a.
		/// </summary>
		private MeasureValue m_Radius;
		private MeasureValue m_Circumference;
		private MeasureValue m_Area;
		private MeasureValue m_Length1;
		private MeasureValue m_Length2;
		private MeasureValue m_Angle;
		private Color m_ColorLine;
		private Color m_ColorHandle;
        /// <summary>
        /// Returns and sets coordinates of the three circle points
        /// </summary>
        public ScreenCoordinate[] PointOnCircle
		{
			get { return m_PointOnCircle; }
			set { m_PointOnCircle = value; }
		}
        /// <summary>
        /// Returns and sets coordinates of the two angle points
        /// </summary>
        public ScreenCoordinate[] PointForAngle
		{
			get { return m_PointForAngle; }
			set { m_PointForAngle = value; }
		}
        /// <summary>
        /// Returns radius of circle
        /// </summary>
        public MeasureValue Radius
        {
			get { return m_Radius; }
		}
        /// <summary>
        /// Returns circumference of circle
        /// </summary>
        public MeasureValue Circumference
        {
			get { return m_Circumference; }
		}
        /// <summary>
        /// Returns area of circle
        /// </summary>
        public MeasureValue Area
        {
			get { return m_Area; }
		}
        /// <summary>
        /// Returns length between point 1 and point for angle 1
        /// </summary>
        public MeasureValue Length1
        {
			get { return m_Length1; }
		}
        /// <summary>
        /// Returns length between point 2 and point for angle 2
        /// </summary>
        public MeasureValue Length2
        {
			get { return m_Length2; }
		}
        /// <summary>
        /// Returns angle between rotation angles
        /// </summary>
        public MeasureValue Angle
        {
			get { return m_Angle; }
		}
        /// <summary>
        /// Returns and sets color of circle line
        /// </summary>
        public Color ColorLine
        {
            get { return m_ColorLine; }
            // The field is not assigned here; the key, the old value, the new value and the field
            // by reference all go to UpdateData.
            set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); }
        }
        /// <summary>
        /// Returns and sets color of handles
        /// </summary>
        public Color ColorHandle
        {
            get { return m_ColorHandle; }
            set { UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle); }
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Standard constructor, set default values
		/// </summary>
		public AngleAtCircle(IxveMexRemoteAPI Parent) : base(Parent)
		{
			// Runs before any field is set, so a failing check leaves no half-built instrument.
			Parent.ThrowExceptionIfNotProVersion();
			m_Type = eType.AngleAtCircle;
			// Each point gets its own ScreenCoordinate owned by this instrument, so the points are
			// never shared.
			m_PointOnCircle = new ScreenCoordinate[3];
			for (int i=0; i<3; i++)
				m_PointOnCircle[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_PointForAngle = new ScreenCoordinate[2];
			for (int i=0; i<2; i++)
				m_PointForAngle[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
			// Every result starts at zero with an empty unit string until the first Update.
			m_Radius = new MeasureValue(0, "");
			m_Circumference = new MeasureValue(0, "");
			m_Area = new MeasureValue(0, "");
			m_Length1 = new MeasureValue(0, "");
			m_Length2 = new MeasureValue(0, "");
			m_Angle = new MeasureValue(0, "");
			m_ColorLine = Color.Red;
			m_ColorHandle = Color.Blue;
		}
		#endregion
		#region Public Interface
		/// <summary>
		/// Set properties
		/// </summary>
        public override void Update(string[] Description)
        {
			// The base fields are read first, then the colours, the points and the results.
			base.Update(Description);
			Property.Get(Description, ID.ColorLine, ref m_ColorLine);
			Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
			// The index is 1-based, so the keys run PointOnCircle1 to PointOnCircle3 and
			// PointAnglePoint1 to PointAnglePoint2.
			for (int i=0; i<3; i++)
                Property.Get(Description, string.Format(ID.PointXOnCircle, (i + 1).ToString()), ref m_PointOnCircle[i]);
            for (int i = 0; i < 2; i++)
                Property.Get(Description, string.Format(ID.PointXAnglePoint, (i + 1).ToString()), ref m_PointForAngle[i]);
            Property.Get(Description, ID.r, ref m_Radius);
			Property.Get(Description, ID.U, ref m_Circumference);
			Property.Get(Description, ID.A, ref m_Area);
			Property.Get(Description, ID.s1, ref m_Length1);
			Property.Get(Description, ID.s2, ref m_Length2);
			Property.Get(Description, ID.a, ref m_Angle);
		}
		/// <summary>
		/// Get Description list
		/// </summary>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			// The coordinates are written in the CoordType the caller asks for, after the base
			// entries.
			base.GetDescriptionTagList(CoordType, ref Description);
			Property.Add(Description, ID.ColorLine, ColorLine);
			Property.Add(Description, ID.ColorHandle, ColorHandle);
			for (int i=0; i<3; i++)
                Property.Add(Description, string.Format(ID.PointXOnCircle, (i+1).ToString()), PointOnCircle[i], CoordType);
			for (int i=0; i<2; i++)
                Property.Add(Description, string.Format(ID.PointXAnglePoint,   (i+1).ToString()), PointForAngle[i], CoordType);
		}
		/// <summary>
		/// Handel a update coordinate message
		/// </summary>
		/// <param name="coord">New coordinate</param>
		public override void CoordinateChanged(Coordinate coord)
		{
			// Each of the five points is offered the same coord with its own key, in the same
			// order as Update reads them.
			base.CoordinateChanged(coord);
			for(int i = 0; i < 3; i++)
				UpdateCoordinate(m_PointOnCircle[i], string.Format(ID.PointXOnCircle, (i+1).ToString()), ref coord);
			for(int i = 0; i < 2; i++)
                UpdateCoordinate(m_PointForAngle[i], string.Format(ID.PointXAnglePoint, (i+1).ToString()), ref coord);
		}
		public override string ToString()
		{
			// Shows the name, the numeric type, the GUID and only the angle result.
			return this.Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") a=" + Angle.ToString();
		}
		#endregion
		#region define constants
		/// <summary>
		/// These strings are the keys shared by Update, GetDescriptionTagList and
		/// CoordinateChanged, so changing one changes the key for all three.
		/// </summary>
		internal static class ID
		{
            /// <summary>
            /// The argument is already a string, so {0:g} just inserts the index: i=0 gives
            /// "PointOnCircle1".
            /// </summary>
            public const string PointXOnCircle = "PointOnCircle{0:g}";
            public const string PointXAnglePoint = "PointAnglePoint{0:g}";
            public const string r = "r";
			public const string U = "U";
			public const string A = "A";
			public const string s1 = "s1";
			public const string s2 = "s2";
			public const string a = "a";

			public const string ColorLine = "ColorLine";
			public const string ColorHandle = "ColorHandle";
		}
		#endregion
	}
}
