using System.Collections.Generic;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Measure for polygons
    /// </summary>
    public class Polygon : MultiPointBase
	{
		#region Properties
		/// <summary>
		/// Points and the distance-to-point option come from MultiPointBase. This class adds
		/// circumference and area.
		/// </summary>
		private MeasureValue m_Circumference;
		private MeasureValue m_Area;
		/// <summary>
		/// Returns measure instrument type
		/// </summary>
		public override MeasureInstrument.eType Type
		{
			get
			{
				// Setting MeasureDistanceToPoint switches the reported type to PolygonDistToPoint.
				// m_Type stays Polygon.
				if (MeasureDistanceToPoint)
					return eType.PolygonDistToPoint;
				return eType.Polygon;
			}
		}
        /// <summary>
        /// Returns circumference between all points
        /// </summary>
        public MeasureValue Circumference
        {
			get { return m_Circumference; }
		}
        /// <summary>
        /// Returns area of polygon
        /// </summary>
        public MeasureValue Area
        {
			get { return m_Area; }
		}
		#endregion
		#region Constructor
		/// <summary>
        /// Standard constructor, set default values
        /// </summary>
        public Polygon(IxveMexRemoteAPI Parent) : base(Parent)
        {
			Parent.ThrowExceptionIfNotProVersion();
			m_Type = eType.Polygon;
			m_Circumference = new MeasureValue(0, "");
			m_Area = new MeasureValue(0, "");
        }
		#endregion
		#region Public Interface
		/// <summary>
		/// Set properties
		/// </summary>
        public override void Update(string[] Description)
        {
            base.Update(Description);
			// U and A are results. They are read here but never written back.
			Property.Get(Description, ID.U, ref m_Circumference);
			Property.Get(Description, ID.A, ref m_Area);
		}
        /// <summary>
        /// Handel a update coordinate message
        /// </summary>
        /// <param name="coord">New coordinate</param>
        public override void CoordinateChanged(Coordinate coord)
        {
            // Adds nothing to the base handling.
            base.CoordinateChanged(coord);
        }
 		/// <summary>
		/// Get Description list
		/// </summary>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			// No polygon keys are added here. Circumference and area are read-only.
			base.GetDescriptionTagList(CoordType, ref Description);
		}
        public override string ToString()
		{
			// Format: Name[numeric type] (GUID) U=circumference A=area.
			return this.Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") U=" + Circumference.ToString() + " A=" + Area.ToString();
		}
		#endregion
		#region define constants
		internal static class ID
		{
			public const string U = "U";
			public const string A = "A";
		}
		#endregion
	}
}
