/*
 * Defines a circle given by three points on its rim and adds those points to everything CircleBase
 * reads, writes and tracks. Each override calls the base first and then handles Point1OnCircle to
 * Point3OnCircle, and the reported Type follows the inherited Mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    public class CircleBy3Points : CircleBase
    {
        #region "Local variables"
        // indexable, editable parameters
        private ScreenCoordinate[] m_PointOnCircle;
        #endregion

        #region "Public functions"

        public override eType Type
        {
            // dependent on mode
            get
            {
                // This getter ignores m_Type; a mode value outside the enum falls to the default
                // branch and reports the plain three-point type.
                switch (Mode)
                {
                    default:
                    case eMode.Normal:
                        return eType.CircleThreePoints;
                    case eMode.Section:
                        return eType.CircleThreePointsSection;
                    case eMode.Part:
                        return eType.CircleThreePointsPart;
                    case eMode.DistToPoint:
                        return eType.CircleThreePointsDistToPoint;
                }
            }
        }

        public ScreenCoordinate[] PointOnCircle { get { return m_PointOnCircle; }
      set { m_PointOnCircle = value; }
      }

        public CircleBy3Points(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            // Runs before any field of this class is set, so when it throws no points are created.
            Parent.ThrowExceptionIfNotProVersion();

            m_Type = eType.CircleThreePoints;

            // create nested array
            m_PointOnCircle = new ScreenCoordinate[3];
            // initialize
            for (int r = 0; r < 3; r++)
                m_PointOnCircle[r] = new ScreenCoordinate(this, 0, 0, 0, 0);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            // Loop index 0..2 maps to the tags Point1OnCircle..Point3OnCircle, the same keys that
            // Update and GetDescriptionTagList use.
            for (int vc = 0; vc < 3; vc++)
                UpdateCoordinate(m_PointOnCircle[vc], String.Format(ID.PointXOnCircle, (vc + 1).ToString()), ref coord);
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);
            // The base reads the centre, the results and the mode first, and then the three rim
            // points are filled by index.
            for (int i = 0; i < 3; i++)
                Property.Get(Description, String.Format(ID.PointXOnCircle, (i + 1).ToString()), ref m_PointOnCircle[i]);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            for (int i = 0; i < 3; i++)
                Property.Add(Description, String.Format(ID.PointXOnCircle, (i + 1).ToString()), PointOnCircle[i], CoordType);
        }

        #endregion

        //
        // ##################  tag id's  ###################
        //
        internal static class ID
        {
            /// <summary>
            /// Inside this class the nested ID hides CircleBase.ID, so only this key can be reached
            /// through the short name ID.
            /// </summary>
            public const string PointXOnCircle = "Point{0:g}OnCircle";
        }
    }
}
