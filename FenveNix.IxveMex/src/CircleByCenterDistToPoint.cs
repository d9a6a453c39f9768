/*
 * Extends the circle-by-center instrument with one extra point and a distance value "d". Each
 * override calls the base method first and then handles DistancePoint, so the description keys of
 * both classes sit in one list.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class CircleByCenterDistToPoint : CircleByCenter
    {

        internal static class ID
        {
            public const String DistancePoint = "DistancePoint";
            public const String d = "d";
        }

        private Double m_Distance;
        /// <summary>
        /// Created at zeros in the constructor. m_Distance is not set there and keeps the default 0
        /// until Update.
        /// </summary>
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

        public CircleByCenterDistToPoint(IxveMexRemoteAPI Parent)
            :
            base(Parent)
        {
            m_Type = MeasureInstrument.eType.CircleCenterRadiusDistToPoint;
            m_DistancePoint = new ScreenCoordinate(this, 0, 0, 0, 0);
        }


        /// <summary>
        /// Property.Get receives the point under "DistancePoint" and the distance under "d".
        /// </summary>
        public override void Update(String[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
            Property.Get(Description, ID.d, ref m_Distance);
        }

        /// <summary>
        /// Adds the point but not "d", so the distance is only read, never written back by this
        /// class.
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
            // Radius, Circumfence and Area come from the base class; Distance is appended as "d=".
            return (Name + "[" + ((Int32)Type) + "] (" + GUID + ") r=" + Radius + " U=" + Circumfence + " A=" + Area + " " + ID.d + "=" + Distance);
        }
    }
}
