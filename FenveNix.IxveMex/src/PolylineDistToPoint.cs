/*
 * Extends the polyline measurement with one extra screen point and a distance result d. Each
 * override runs the base version first and then handles DistancePoint.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class PolylineDistToPoint : Polyline
    {
        /// <summary>
        /// Set only by Update from tag d. It is never written to the description list.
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
            // Assigns directly without sending anything. The new point is only passed on through
            // the next GetDescriptionTagList.
            set
            {
                m_DistancePoint = value;
            }
        }

        internal static class ID
        {
            public const string DistancePoint = "DistancePoint";
            public const string d = "d";
        }

        public PolylineDistToPoint(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = MeasureInstrument.eType.PolylineDistToPoint;
            // Starts with all four coordinate values zero.
            m_DistancePoint = new ScreenCoordinate(this, 0, 0, 0, 0);
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
            Property.Get(Description, ID.d, ref m_Distance);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            UpdateCoordinate(m_DistancePoint, ID.DistancePoint, ref coord);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.DistancePoint, DistancePoint, CoordType);
        }

        public override string ToString()
        {
            // Length comes from the Polyline base and is labelled l here. d is the distance.
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ")" + " l=" + Length.ToString() + " d=" + Distance.ToString();
        }
    }
}
