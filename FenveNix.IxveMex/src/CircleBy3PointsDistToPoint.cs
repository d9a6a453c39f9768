/*
 * Extends the three-point circle measurement with one extra screen point and a distance result d.
 * Each override calls the base version first and only then handles the extra point, so the
 * circle's own tags are read, written and checked before DistancePoint.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class CircleBy3PointsDistToPoint : CircleBy3Points
    {
        /// <summary>
        /// Result read from tag d in Update. It has no setter and is never written into the
        /// description list.
        /// </summary>
        private double m_Distance;
        private ScreenCoordinate m_DistancePoint;

        public double Distance
        {
            get { return m_Distance; }
        }
        
        public ScreenCoordinate DistancePoint
        {
            get { return m_DistancePoint; }
            set { m_DistancePoint = value; }
        }

        internal static class ID
        {
            public const string DistancePoint = "DistancePoint";
            public const string d = "d";
        }

        public CircleBy3PointsDistToPoint(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = MeasureInstrument.eType.CircleThreePointsDistToPoint;
            m_DistancePoint = new ScreenCoordinate(this, 0, 0, 0, 0);
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
            Property.Get(Description, ID.d, ref m_Distance);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            // Only the point goes back out. The distance comes in through Update and is never
            // sent.
            Property.Add(Description, ID.DistancePoint, DistancePoint, CoordType);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            // Checks the extra point against coord after the base has handled the circle's own
            // points.
            UpdateCoordinate(m_DistancePoint, ID.DistancePoint, ref coord);
        }

        public override string ToString()
        {
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ")" + " r=" + Radius.ToString() + " U=" + Circumfence.ToString() + " A=" + Area.ToString() + " d=" + Distance.ToString();
        }
    }
}
