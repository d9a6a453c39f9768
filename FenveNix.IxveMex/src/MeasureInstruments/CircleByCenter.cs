using System.Collections.Generic;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Measure instrument for circles with center
    /// </summary>
    public class CircleByCenter : CircleBase
	{
		#region Properties
		/// <summary>
		/// Centre, radius, circumference, area and Mode come from CircleBase. This class adds only
		/// the point on the circle.
		/// </summary>
		private ScreenCoordinate m_PointOnCircle;
		/// <summary>
		/// Returns measure instrument type
		/// </summary>
		public override MeasureInstrument.eType Type
		{
			get
			{
				// Mode picks the reported type. Any unlisted mode falls back to
				// CircleCenterRadius, the same as Normal.
				switch (Mode)
				{
					case eMode.Normal:
						return eType.CircleCenterRadius;
					case eMode.Section:
						return eType.CircleCenterRadiusSection;
					case eMode.Part:
						return eType.CircleCenterRadiusPart;
					case eMode.DistToPoint:
						return eType.CircleCenterRadiusDistToPoint;
					default:
						return eType.CircleCenterRadius;
				}
			}
		}
        /// <summary>
        /// Returns and sets coordinate of point on circle
        /// </summary>
        public ScreenCoordinate PointOnCircle
		{
			get { return m_PointOnCircle; }
			set { m_PointOnCircle = value; }
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Standard constructor, set default values
		/// </summary>
		public CircleByCenter(IxveMexRemoteAPI Parent) : base(Parent)
		{
			Parent.ThrowExceptionIfNotProVersion();
			// m_Type starts as the Normal type. Type still follows Mode.
			m_Type = eType.CircleCenterRadius;
			m_PointOnCircle = new ScreenCoordinate(this, 0, 0, 0, 0);
		}
		#endregion
		#region Public Interface
		/// <summary>
		/// Set properties
		/// </summary>
        public override void Update(string[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.PointOnCircle, ref m_PointOnCircle);
        }
		/// <summary>
		/// Get Description list
		/// </summary>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);
			Property.Add(Description, CircleBase.ID.Center, Center, CoordType);
			Property.Add(Description, ID.PointOnCircle, PointOnCircle, CoordType);
		}
		/// <summary>
		/// Handel a update coordinate message
		/// </summary>
		/// <param name="coord">New coordinate</param>
		public override void CoordinateChanged(Coordinate coord)
		{
			base.CoordinateChanged(coord);
			// The key is qualified because CircleBase may have its own ID class.
			UpdateCoordinate(PointOnCircle, CircleByCenter.ID.PointOnCircle, ref coord);
		}

		public override string ToString()
		{
			return this.Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") r=" + Radius.ToString() + " U=" + Circumference.ToString() + " A=" + Area.ToString();
		}
		#endregion
		#region define constants
		/// <summary>
		/// This key has no number, unlike the numbered "PointOnCircle1".."PointOnCircle3" in
		/// AngleAtCircle.
		/// </summary>
		internal static class ID
		{
			public const string PointOnCircle = "PointOnCircle";
		}
		#endregion
	}
}
