/*
 * A circle-sector instrument built on CircleBy3Points. It adds two pie points and an angle,
 * received under tag "a". The pie points take part in reading, writing and coordinate updates
 * after the inherited circle data. The angle is only read, never sent.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class SectionBy3Points : CircleBy3Points
    {
        ScreenCoordinate[] m_PiePoint;
        double m_Angle;

        public ScreenCoordinate[] PiePoint { get { return m_PiePoint; } set { m_PiePoint = value; } }
        public double Angle { get { return m_Angle; } }

        public SectionBy3Points(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.SectionThreePoints;
            // Always exactly two pie points, each owned by this instrument.
            m_PiePoint = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
                m_PiePoint[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Angle = 0;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            // The tags are built as "PiePoint1" and "PiePoint2" from i + 1.
            for (int i = 0; i < 2; i++)
                Property.Get(Description, string.Format(ID.PiePointX, (i + 1).ToString()), ref m_PiePoint[i]);

            // The angle is received only; GetDescriptionTagList does not send it.
            Property.Get(Description, ID.a, ref m_Angle);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            for (int i = 0; i < 2; i++)
                Property.Add(Description, string.Format(ID.PiePointX, (i + 1).ToString()), PiePoint[i], CoordType);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            for (int i = 0; i < 2; i++)
                UpdateCoordinate(m_PiePoint[i], string.Format(ID.PiePointX, (i + 1).ToString()), ref coord);
        }

        public override string ToString()
        {
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") a = " + Angle.ToString() + " r=" + Radius.ToString() + " U=" + Circumfence.ToString() + " A=" + Area.ToString();
        }

        internal static class ID
        {
            /// <summary>
            /// Format pattern filled with a one-based index string, giving "PiePoint1" for index 1.
            /// </summary>
            public const string PiePointX = "PiePoint{0:g}";
            public const string a = "a";
        }
    }
}
