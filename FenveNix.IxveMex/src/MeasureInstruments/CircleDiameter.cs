/*
 * A Pro-only circle measurement built on CircleBase that adds two screen points lying on the
 * circle. Its mode chooses which of four instrument types it reports. Reading a description,
 * writing one and reacting to a moved coordinate each let the base class act first, then handle
 * the two points under the keys Point1OnCircle and Point2OnCircle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenveNix.IxveMex.MeasureInstruments
{
    public class CircleDiameter : CircleBase
    {
        private ScreenCoordinate[] m_PointOnCircle;

        public override MeasureInstrument.eType Type 
        {
            get 
            {
                // Any mode outside the four listed falls back to the plain diameter type.
                switch (Mode)
                {
                    case eMode.Normal:
                        return MeasureInstrument.eType.CircleDiameter;
                    case eMode.Section:
                        return MeasureInstrument.eType.CircleDiameterSection;
                    case eMode.Part:
                        return MeasureInstrument.eType.CircleDiameterPart;
                    case eMode.DistToPoint:
                        return MeasureInstrument.eType.CircleDiameterDistToPoint;
                    default:
                        return MeasureInstrument.eType.CircleDiameter;
                }
            }
        }

        /// <summary>
        /// Every loop in this class indexes 0 and 1, so an array set through this property needs at
        /// least two elements.
        /// </summary>
        public ScreenCoordinate[] PointOnCircle
        {
            get { return m_PointOnCircle; }
            set { m_PointOnCircle = value; }
        }

        internal static class ID
        {
            /// <summary>
            /// The index is passed in as a string, so the pattern yields Point1OnCircle and
            /// Point2OnCircle.
            /// </summary>
            public const String PointXOnCircle = "Point{0:g}OnCircle";
        }

        public CircleDiameter(IxveMexRemoteAPI Parent) : base(Parent)
        {
            // Outside the Pro version this throws FeatureOnlyInProVersionException, so no instance
            // is returned.
            Parent.ThrowExceptionIfNotProVersion();
            m_Type = eType.CircleThreePoints;
            m_PointOnCircle = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
            {
                m_PointOnCircle[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            }
        }


		public override void CoordinateChanged(Coordinate coord)
		{
            base.CoordinateChanged(coord);

            for (int i = 0; i < 2; i++)
            {
                UpdateCoordinate(m_PointOnCircle[i], String.Format(ID.PointXOnCircle, (i + 1).ToString()), ref coord);
            }
		}


		public override void Update(string[] Description)
		{
			base.Update(Description);
            for (int i = 0; i < 2; i++)
            {
                Property.Get(Description, String.Format(ID.PointXOnCircle, (i + 1).ToString()), ref m_PointOnCircle[i]);
            }
		}

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<String, String>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            for (int i = 0; i < 2; i++)
            {
                Property.Add(Description, String.Format(ID.PointXOnCircle, (i + 1).ToString()), PointOnCircle[i], CoordType);
            }
        }
    }
}
