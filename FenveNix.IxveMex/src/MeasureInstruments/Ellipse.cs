using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Measure instrument for ellipses
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class Ellipse : MeasureInstrument
    {
		#region Properties
		/// <summary>
		/// These fields hold the state as last read from the tool. The measured values (a, b,
		/// circumference, area, distance) have no setters and change only in Update.
		/// </summary>
		private ScreenCoordinate m_CenterA;
		private ScreenCoordinate m_CenterB;
		private ScreenCoordinate m_PointOnEllipse;
		private MeasureValue m_Distance;
		private bool m_MeasureDistanceToPoint;
		private ScreenCoordinate m_DistancePoint;
		private MeasureValue m_a;
		private MeasureValue m_b;
		private MeasureValue m_Circumference;
		private MeasureValue m_Area;
		private Color m_ColorLine;
		private Color m_ColorHandle;

        /// <summary>
        /// Returns measure instrument type
        /// </summary>
        public override MeasureInstrument.eType Type
        {
            // The reported type follows MeasureDistanceToPoint, so setting that flag turns it into
            // EllipseDistToPoint. m_Type set in the constructor stays Ellipse.
            get { 
				if (MeasureDistanceToPoint)
					return eType.EllipseDistToPoint;
				return eType.Ellipse; 
			}
        }

        /// <summary>
        /// Returns and sets coordinate of first ellipse center
        /// </summary>
        public ScreenCoordinate CenterA
		{
			get { return m_CenterA; }
			// Unlike the colour setters, this assignment does not go through UpdateData.
			set { m_CenterA = value; }
		}
        /// <summary>
        /// Returns and sets coordinate of second ellipse center
        /// </summary>
        public ScreenCoordinate CenterB
		{
			get { return m_CenterB; }
			set { m_CenterB = value; }
		}
        /// <summary>
        /// Returns and sets coordinate of point on ellipse
        /// </summary>
        public ScreenCoordinate PointOnEllipse
		{
			get { return m_PointOnEllipse; }
			set { m_PointOnEllipse = value; }
		}
        /// <summary>
        /// Returns distance between point and ellipsis
        /// </summary>
        public MeasureValue Distance
        {
			get { return m_Distance; }
		}
        /// <summary>
        /// Returns and sets whether distance to point shall be measured (true) or not
        /// </summary>
        public bool MeasureDistanceToPoint
        {
			get { return m_MeasureDistanceToPoint; }
			set { m_MeasureDistanceToPoint = value; }
		}
        /// <summary>
        /// Returns and sets coordinate of distance point
        /// </summary>
        public ScreenCoordinate DistancePoint
		{
			get { return m_DistancePoint; }
			set { m_DistancePoint = value; }
		}
        /// <summary>
        /// Returns a-axis of elipse
        /// </summary>
        public MeasureValue a
        {
			get { return m_a; }
		}
        /// <summary>
        /// Returns b-axis of elipse
        /// </summary>
        public MeasureValue b
        {
			get { return m_b; }
		}
        /// <summary>
        /// Returns circumference of ellipse
        /// </summary>
        public MeasureValue Circumference
        {
			get { return m_Circumference; }
		}
        /// <summary>
        /// Returns area of ellipse
        /// </summary>
        public MeasureValue Area
        {
			get { return m_Area; }
		}
        /// <summary>
        /// Returns and sets color of ellipse line
        /// </summary>
        public Color ColorLine
        {
            get { return m_ColorLine; }
            // UpdateData receives the exchange key, the old value, the new value and the field
            // itself.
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
        public Ellipse(IxveMexRemoteAPI Parent) : base(Parent)
        {
			// This check runs before any field is initialised.
			Parent.ThrowExceptionIfNotProVersion();
			m_Type = eType.Ellipse;
			// Each coordinate is created with this instrument as its first argument and all values
			// zero.
			m_CenterA = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_CenterB = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_PointOnEllipse = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_MeasureDistanceToPoint = false;
			m_DistancePoint = new ScreenCoordinate(this, 0, 0, 0, 0);
			// Results read zero until the tool reports them in Update.
			m_a = new MeasureValue(0, "");
			m_b = new MeasureValue(0, "");
			m_Circumference = new MeasureValue(0, "");
			m_Area = new MeasureValue(0, "");
			m_Distance = new MeasureValue(0, "");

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
            // Tags common to all instruments are read first, then the ellipse's own keys.
            base.Update(Description);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
            Property.Get(Description, ID.CenterA, ref m_CenterA);
            Property.Get(Description, ID.CenterB, ref m_CenterB);
            Property.Get(Description, ID.PointOnEllipse, ref m_PointOnEllipse);
            Property.Get(Description, ID.MeasureDistanceToPoint, ref m_MeasureDistanceToPoint);
            Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
   			// Results arrive under the short keys a, b, U (circumference), A (area) and d
   			// (distance).
   			Property.Get(Description, ID.a, ref m_a);
			Property.Get(Description, ID.b, ref m_b);
			Property.Get(Description, ID.U, ref m_Circumference);
			Property.Get(Description, ID.A, ref m_Area);
			Property.Get(Description, ID.d, ref m_Distance);
		}
		/// <summary>
		/// Get Description list
		/// </summary>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			// Only settings and coordinates are written. The results a, b, U, A and d are
			// read-only and never sent.
			base.GetDescriptionTagList(CoordType, ref Description);
			Property.Add(Description, ID.ColorLine, ColorLine);
			Property.Add(Description, ID.ColorHandle, ColorHandle);
			Property.Add(Description, ID.CenterA, CenterA, CoordType);
			Property.Add(Description, ID.CenterB, CenterB, CoordType);
			Property.Add(Description, ID.PointOnEllipse, PointOnEllipse, CoordType);
			Property.Add(Description, ID.MeasureDistanceToPoint, MeasureDistanceToPoint);
			Property.Add(Description, ID.DistancePoint, DistancePoint, CoordType);
		}
        /// <summary>
        /// Handel a update coordinate message
        /// </summary>
        /// <param name="coord">New coordinate</param>
        public override void CoordinateChanged(Coordinate coord)
        {
            // The changed coordinate is offered to all four points, each with its own key.
            base.CoordinateChanged(coord);
            UpdateCoordinate(CenterA, ID.CenterA, ref coord);
            UpdateCoordinate(CenterB, ID.CenterB, ref coord);
            UpdateCoordinate(PointOnEllipse, ID.PointOnEllipse, ref coord);
            UpdateCoordinate(DistancePoint, ID.DistancePoint, ref coord);
        }
		public override string ToString()
		{
			// Format: Name[numeric type] (GUID) U=circumference A=area.
			return this.Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") U=" + Circumference.ToString() + " A=" + Area.ToString();
		}
		#endregion
		#region define constants
		/// <summary>
		/// These strings are the keys exchanged with the tool. Renaming one breaks both reading and
		/// writing of that value.
		/// </summary>
		internal static class ID
		{
			public const string CenterA = "CenterA";
			public const string CenterB = "CenterB";
			public const string PointOnEllipse = "PointOnEllipse";
			public const string MeasureDistanceToPoint = "MeasureDistanceToPoint";
			public const string DistancePoint = "DistancePoint";
			public const string a = "a";
			public const string b = "b";
			public const string U = "U";
			public const string A = "A";
			public const string d = "d";

			public const string ColorLine = "ColorLine";
			public const string ColorHandle = "ColorHandle";

		}
		#endregion
	}
}
