/*
 * Mirrors an angle-at-circle measuring instrument: three points on a circle, two points that mark
 * the angle, line and handle colors, and measured values (radius, circumference, area, two
 * lengths, angle). Update hands each field by reference to Property.Get under a key from ID, and
 * GetDescriptionTagList hands the colors and the five points to Property.Add under the same keys.
 * CoordinateChanged passes an incoming coordinate to UpdateCoordinate once for each of the five
 * points. The key strings must match across these three methods, because the same index-to-key
 * rule is used in each.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex
{
    public class AngleAtCircle : MeasureInstrument
    {

        /// <summary>
        /// Keys for the description entries. The two ending in {0:g} take a 1-based index passed as
        /// a string, so the "g" has no effect: PointXOnCircle with "2" gives "PointOnCircle2".
        /// </summary>
        internal static class ID
        {
            public const String PointXOnCircle = "PointOnCircle{0:g}";
            public const String PointXAnglePoint = "PointAnglePoint{0:g}";
            public const String r = "r";
            public const String U = "U";
            public const String A = "A";
            public const String s1 = "s1";
            public const String s2 = "s2";
            public const String a = "a";
            public const String ColorLine = "ColorLine";
            public const String ColorHandle = "ColorHandle";
        }

        /// <summary>
        /// Three points, keyed PointOnCircle1 to PointOnCircle3; the loops in this class assume
        /// exactly this length.
        /// </summary>
        private ScreenCoordinate[] m_PointOnCircle;
        /// <summary>
        /// Two points, keyed PointAnglePoint1 and PointAnglePoint2; the loops assume exactly this
        /// length.
        /// </summary>
        private ScreenCoordinate[] m_PointForAngle;
        /// <summary>
        /// The measured values have getters only, so outside the constructor they change only in
        /// Update.
        /// </summary>
        private Double m_Radius;
        private Double m_Circumfence;
        private Double m_Area;
        private Double m_Length1;
        private Double m_Length2;
        private Double m_Angle;
        private Color m_ColorLine;
        private Color m_ColorHandle;

        public ScreenCoordinate[] PointOnCircle
        {
            get { return m_PointOnCircle; }
            set { m_PointOnCircle = value; }
        }
        public ScreenCoordinate[] PointForAngle
        {
            get { return m_PointForAngle; }
            set { m_PointForAngle = value; }
        }
        public Double Radius
        {
            get { return m_Radius; }
        }
        public Double Circumfence
        {
            get { return m_Circumfence; }
        }
        public Double Area
        {
            get { return m_Area; }
        }
        public Double Length1
        {
            get { return m_Length1; }
        }
        public Double Length2
        {
            get { return m_Length2; }
        }
        public Double Angle
        {
            get { return m_Angle; }
        }
        public Color ColorLine
        {
            get { return m_ColorLine; }
            // The value goes through UpdateData with the old and new color instead of a direct
            // assignment; the literal "ColorLine" equals ID.ColorLine.
            set { UpdateData("ColorLine", m_ColorLine, value, ref m_ColorLine); }
        }
        public Color ColorHandle
        {
            get { return m_ColorHandle; }
            set { UpdateData("ColorHandle", m_ColorHandle, value, ref m_ColorHandle); }
        }

        /// <summary>
        /// Every point is created with this instance as its first argument and all zeros. The
        /// measured values start at 0, line color red and handle color blue, until the first
        /// Update.
        /// </summary>
        public AngleAtCircle(IxveMexRemoteAPI Parent)
            :
            base(Parent)
        {
            m_Type = eType.AngleAtCircle;
            m_PointOnCircle = new ScreenCoordinate[3];
            for (int i = 0; i < 3; i++)
            {
                m_PointOnCircle[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            }
            m_PointForAngle = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
            {
                m_PointForAngle[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            }
            m_Radius = 0;
            m_Circumfence = 0;
            m_Area = 0;
            m_Length1 = 0;
            m_Length2 = 0;
            m_Angle = 0;
            m_ColorLine = Color.Red;
            m_ColorHandle = Color.Blue;
        }


        /// <summary>
        /// The base fields are handled first, then colors, points and measured values. Each field
        /// is passed by ref to Property.Get.
        /// </summary>
        public override void Update(String[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
            for (int i = 0; i < 3; i++)
            {
                // i runs 0..2 but the key uses i + 1, so i = 0 gives "PointOnCircle1".
                Property.Get(Description, String.Format(ID.PointXOnCircle, (i + 1).ToString()), ref m_PointOnCircle[i]);
            }
            for (int i = 0; i < 2; i++)
            {
                Property.Get(Description, String.Format(ID.PointXAnglePoint, (i + 1).ToString()), ref m_PointForAngle[i]);
            }
            Property.Get(Description, ID.r, ref m_Radius);
            Property.Get(Description, ID.U, ref m_Circumfence);
            Property.Get(Description, ID.A, ref m_Area);
            Property.Get(Description, ID.s1, ref m_Length1);
            Property.Get(Description, ID.s2, ref m_Length2);
            Property.Get(Description, ID.a, ref m_Angle);
        }

        /// <summary>
        /// Only the colors and the five points are added; the radius, circumference, area, lengths
        /// and angle read in Update get no entry here. Points are passed with CoordType.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<String, String>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);
            for (int i = 0; i < 3; i++)
            {
                Property.Add(Description, String.Format(ID.PointXOnCircle, (i + 1).ToString()), m_PointOnCircle[i], CoordType);
            }
            for (int i = 0; i < 2; i++)
            {
                Property.Add(Description, String.Format(ID.PointXAnglePoint, (i + 1).ToString()), m_PointForAngle[i], CoordType);
            }
        }

        /// <summary>
        /// Each of the five points is offered the same coord with its own key; coord is passed by
        /// ref, so a call may replace it before the next point sees it.
        /// </summary>
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            for (int i = 0; i < 3; i++)
            {
                UpdateCoordinate(m_PointOnCircle[i], String.Format(ID.PointXOnCircle, (i + 1).ToString()), ref coord);
            }
            for (int i = 0; i < 2; i++)
            {
                UpdateCoordinate(m_PointForAngle[i], String.Format(ID.PointXAnglePoint, (i + 1).ToString()), ref coord);
            }
        }

        public override String ToString()
        {
            // Type is cast to Int32, so the enum's number appears in brackets, followed by "a="
            // and the angle.
            return (Name + "[" + ((Int32)Type) + "] (" + GUID + ") " + ID.a + "=" + Angle);
        }
    }
}
