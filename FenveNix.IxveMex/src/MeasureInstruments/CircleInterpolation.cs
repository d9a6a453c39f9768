/*
 * Keeps a circle defined by a variable number of points, with Mode choosing which of four circle
 * types it reports. Update reads PointCount first and grows or shrinks the point list to that
 * size. It then copies each point's absolute and screen X/Y into the existing entries.
 * CoordinateChanged and GetDescriptionTagList loop over whatever the list holds at that moment, so
 * its size always follows the last PointCount received.
 */
using System.Collections.Generic;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Mearse instruments for circle measurements
    /// </summary>
    public class CircleInterpolation : CircleBase
	{
		#region Properties
		/// <summary>
		/// Starts empty with capacity 10, and there is no setter; only Update changes its length.
		/// </summary>
		private List<ScreenCoordinate> m_PointOnCircle;
		/// <summary>
		/// Returns measure instrument type
		/// </summary>
		public override MeasureInstrument.eType Type
		{
			get
			{
				// Any mode not listed falls back to the plain InterpolationCircle type.
				switch (Mode)
				{
					case eMode.Normal:
						return eType.InterpolationCircle;
					case eMode.Section:
						return eType.InterpolationCircleSection;
					case eMode.Part:
						return eType.InterpolationCirclePart;
					case eMode.DistToPoint:
						return eType.InterpolationCircleDistToPoint;
					default:
						return eType.InterpolationCircle;
				}
			}
		}
        /// <summary>
        /// Returns coordinates of image points
        /// </summary>
        public List<ScreenCoordinate> PointOnCircle
		{
			get { return m_PointOnCircle; }
		}
		#endregion
		#region Constructor
        /// <summary>
        /// Standard constructor, set default values
        /// </summary>
        public CircleInterpolation(IxveMexRemoteAPI Parent) : base(Parent)
        {
			Parent.ThrowExceptionIfNotProVersion();
			m_Type = eType.InterpolationCircle;
			m_PointOnCircle = new List<ScreenCoordinate>(10);
		}
		#endregion

		/// <summary>
		/// Handel a update coordinate message
		/// </summary>
		/// <param name="coord">New coordinate</param>
		public override void CoordinateChanged(Coordinate coord)
		{
			base.CoordinateChanged(coord);
			for(int i = 0; i < m_PointOnCircle.Count; i++)
				UpdateCoordinate(m_PointOnCircle[i], string.Format(ID.PointXOnCircle, (i+1).ToString()), ref coord);
		}

		/// <summary>
		/// Set properties
		/// </summary>
		public override void Update(string[] Description)
		{
			base.Update(Description);
			// The count starts at zero before PointCount is read.
			int count = 0;

			Property.Get(Description, ID.PointCount, ref count);

			// This trims the list from the end: with 5 entries and count 3, the last two are
			// removed and the first three are kept.
			while (count > m_PointOnCircle.Count)
				m_PointOnCircle.Add(new ScreenCoordinate(this, 0, 0, 0, 0));
			while (count < m_PointOnCircle.Count)
				m_PointOnCircle.RemoveAt(m_PointOnCircle.Count - 1);

			// The one Temp object is reused for every index; its values are copied into the
			// existing entries, so those entries keep their identity and owner.
			ScreenCoordinate Temp = new ScreenCoordinate(this, 0, 0, 0, 0);
			for (int i= 0; i<count; i++)
			{
                Property.Get(Description, string.Format(ID.PointXOnCircle, (i + 1).ToString()), ref Temp);
                // Only X and Y of Absolute and Screen are copied, and no other member of Temp.
                PointOnCircle[i].Absolute.X = Temp.Absolute.X;
				PointOnCircle[i].Absolute.Y = Temp.Absolute.Y;

                PointOnCircle[i].Screen.X = Temp.Screen.X;
                PointOnCircle[i].Screen.Y = Temp.Screen.Y;
			}
		}
 		/// <summary>
		/// Get Description list
		/// </summary>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);
			for (int i= 0; i<PointOnCircle.Count; i++)
                Property.Add(Description, string.Format(ID.PointXOnCircle, (i + 1).ToString()), PointOnCircle[i], CoordType);
		}
		#region define constants
		internal static class ID
		{
			/// <summary>
			/// The index sits in the middle, so i=0 gives "Point1OnCircle".
			/// </summary>
			public const string PointXOnCircle = "Point{0:g}OnCircle";
			public const string PointCount = "PointCount";
		}
		#endregion
	}
}
