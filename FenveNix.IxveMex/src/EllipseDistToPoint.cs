/*
 * Extends the ellipse instrument with a distance point and a distance value "d". Each override
 * calls the base first and then deals with DistancePoint, so both classes' entries share one
 * description list.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class EllipseDistToPoint : Ellipse
    {
        internal static class ID
        {
            public const string DistancePoint = "DistancePoint";
            public const string d = "d";
        }

        private Double m_Distance;
        private ScreenCoordinate m_DistancePoint;

        public Double Distance
        {
            get { return m_Distance; }
        }

        public ScreenCoordinate DistancePoint
        {
            get { return m_DistancePoint; }
            set { m_DistancePoint = value; }
        }

        /// <summary>
        /// Sets both extra fields explicitly, distance to 0 and the point to zeros with this
        /// instance as owner.
        /// </summary>
        public EllipseDistToPoint(IxveMexRemoteAPI Parent)
            :
            base(Parent)
        {
            m_Type = eType.EllipseDistToPoint;
            m_DistancePoint = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Distance = 0;
        }


        /// <summary>
        /// The point is read under "DistancePoint" and the distance under "d", after the ellipse's
        /// own fields.
        /// </summary>
        public override void Update(String[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
            Property.Get(Description, ID.d, ref m_Distance);
        }

        /// <summary>
        /// Only the point is added; "d" is read in Update but never written here.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<String, String>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            Property.Add(Description, ID.DistancePoint, m_DistancePoint, CoordType);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            UpdateCoordinate(m_DistancePoint, ID.DistancePoint, ref coord);
        }

        public override String ToString()
        {
            // Circumfence and Area come from Ellipse; no radius is shown, unlike the circle
            // variant.
            return (Name + "[" + ((Int32)Type) + "] (" + GUID + ") U=" + Circumfence + " A=" + Area + " " + ID.d + "=" + Distance);
        }
    }
}
