/*
 * Describes a measure made of three circles, each set by three screen points, together with a
 * radius for each circle and a distance result. Update reads the colours, the nine points, the
 * three radii and the distance; GetDescriptionTagList writes back only the colours and the nine
 * points; CoordinateChanged passes a changed coordinate to all nine points. All three methods
 * build the point tags from the same pattern, so the keys stay matched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Defines a circle type measure instrument made of three circles, each given by three points.
    /// </summary>
    public class ThreeCircleCenterOffset : MeasureInstrument
    {
        #region "Local variables"

        // 3 points for each circle
        private ScreenCoordinate[][] m_CirclePoint;

        // radius for each circle
        private double[] m_Radius;

        // distance between centers
        private MeasureValue m_Distance;

        // editable parameters
      private Color m_ColorLine, m_ColorHandle;

        #endregion

        #region "Public functions"

        /// <summary>
        /// The setter replaces the whole jagged array, while the loops elsewhere index
        /// [0..2][0..2], so a replacement needs three rows of three points.
        /// </summary>
        public ScreenCoordinate[][] CirclePoint
        {
            get { return m_CirclePoint; }
            set { m_CirclePoint = value; }
        }
        /// <summary>
        /// Plain doubles indexed 0..2 that only Update fills, from r1..r3.
        /// </summary>
        public double[] Radius { get { return m_Radius; } }
        public MeasureValue Distance { get { return m_Distance; } }

        public Color ColorLine { get { return m_ColorLine; }
      set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); }
      }


        public Color ColorHandle { get { return m_ColorHandle; }
      set { UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle); }
      }

        public ThreeCircleCenterOffset(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            // Runs before the arrays are built, so when it throws no points exist.
            Parent.ThrowExceptionIfNotProVersion();

            m_Type = eType.ThreeCircleCenterOffset;
            // create nested arrays
            m_CirclePoint = new ScreenCoordinate[3][];
            m_CirclePoint[0] = new ScreenCoordinate[3];
            m_CirclePoint[1] = new ScreenCoordinate[3];
            m_CirclePoint[2] = new ScreenCoordinate[3];
            m_Radius = new double[3];
            // initialize
            for (int cc = 0; cc < 3; cc++)
            {
                for (int pp = 0; pp < 3; pp++)
                    m_CirclePoint[cc][pp] = new ScreenCoordinate(this, 0, 0, 0, 0);
                m_Radius[cc] = 0.0;
            }
            // The distance starts as a zero value so that ToString works before the first Update.
            m_Distance = new MeasureValue(0.0, "");

            // default values
            m_ColorLine = System.Drawing.Color.Red;
            m_ColorHandle = System.Drawing.Color.Blue;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);

            for (int cc = 0; cc < 3; cc++)
            {
                for (int pp = 0; pp < 3; pp++)
                {
                    // Example: cc = 1 and pp = 2 give the number "2" and the letter 65 + 2 = 'C',
                    // producing the tag Point2OnCircle_CircleC, with the letter placed in the
                    // Circle part of the key.
                    Property.Get(Description,
                        String.Format(ID.PointXOnCircle_CircleY, ((cc + 1).ToString()),
                        Convert.ToChar(65 + pp)), ref m_CirclePoint[cc][pp]);
                }
                // The radius tag r1..r3 follows the 1-based circle index.
                Property.Get(Description, String.Format(ID.rX, (cc + 1).ToString()), ref m_Radius[cc]);
            }
            Property.Get(Description, ID.d, ref m_Distance);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);

            // loop trough the 3 circles
            for (int i = 0; i < 3; i++)
            {
                // loop throught three points of a circle
                for (int q = 0; q < 3; q++)
                {
                    // Uses the same tag pattern as Update, so a written point is found again when
                    // read.
                    Property.Add(Description, String.Format(ID.PointXOnCircle_CircleY, (i+1).ToString(), 
                        Convert.ToChar(65 + q)),
                        CirclePoint[i][q], CoordType);
                }
            }
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            for (int cc = 0; cc < 3; cc++)
            {
                for (int pp = 0; pp < 3; pp++)
                {
                    // All nine points are offered the changed coordinate, one circle row at a
                    // time.
                    UpdateCoordinate(m_CirclePoint[cc][pp],
                        String.Format(ID.PointXOnCircle_CircleY, ((cc+1).ToString()), Convert.ToChar(65 + pp)), ref coord);
                }
            }
        }

        public override string ToString()
        {
            // Shows only the distance result; the radii are left out.
            return Name + "[" + ((int)Type).ToString()
                + "] (" + GUID
                + ") d=" + Distance.ToString();
        }

        #endregion

        #region "Private/Internal functions"

        //
        // ##################  tag id's  ###################
        //
        internal static class ID
        {
            public const string rX = "r{0:g}"; // X is 1..3
            public const string d = "d";
            public const string PointXOnCircle_CircleY = "Point{0:g}OnCircle_Circle{1:g}";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }

        #endregion

    }
}
