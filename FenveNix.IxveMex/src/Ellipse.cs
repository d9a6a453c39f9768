/*
 * Holds the client-side state of an ellipse measurement: two centre points, a point on the curve,
 * line and handle colours, and the results a, b, U and A. Update fills every field from a
 * description array using the tag names in the nested ID class. GetDescriptionTagList writes the
 * colours and points back under the same tags, and CoordinateChanged offers a changed coordinate
 * to each point in turn. The results are only ever read, so they change only when a new
 * description arrives. Each method calls the base first, so the shared instrument tags are handled
 * before the ellipse's own.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class Ellipse : MeasureInstrument
    {
        /// <summary>
        /// Update replaces these point fields through ref. Their setters assign directly, unlike
        /// the colour setters, which go through UpdateData.
        /// </summary>
        private ScreenCoordinate m_CenterA;
        private ScreenCoordinate m_CenterB;
        private ScreenCoordinate m_PointOnEllipse;
        /// <summary>
        /// Results from tags a, b, U and A. They are initialised to 0.0 before the first Update and
        /// exposed only through getters.
        /// </summary>
        private double m_a;
        private double m_b;
        private double m_Circumfence;
        private double m_Area;

        private System.Drawing.Color m_ColorLine;
        private System.Drawing.Color m_ColorHandle;

        public ScreenCoordinate CenterA
        {
            get { return m_CenterA; }
            set { m_CenterA = value; }
        }

        public ScreenCoordinate CenterB
        {
            get { return m_CenterB; }
            set { m_CenterB = value; }
        }

        public ScreenCoordinate PointOnEllipse
        {
            get { return m_PointOnEllipse; }
            set { m_PointOnEllipse = value; }
        }

        /// <summary>
        /// Tag names shared by Update and GetDescriptionTagList. Renaming one breaks the round trip
        /// in both directions.
        /// </summary>
        internal static class ID
        {
            public const string CenterA = "CenterA";
            public const string CenterB = "CenterB";
            public const string PointOnEllipse = "PointOnEllipse";
            public const string a = "a";
            public const string b = "b";
            public const string U = "U";
            public const string A = "A";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }
        
        public double a
        {
            get { return m_a; }
        }
        public double b
        {
            get { return m_b; }
        }
        public double Circumfence
        {
            get { return m_Circumfence; }
        }
        public double Area
        {
            get { return m_Area; }
        }

        public System.Drawing.Color ColorLine
        {
            get { return m_ColorLine; }
            set
            {
                // Passes the old value, the new value and the field by ref, so UpdateData decides
                // whether m_ColorLine is replaced.
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine);
            }
        }
        public System.Drawing.Color ColorHandle
        {
            get { return m_ColorHandle; }
            set
            {
                UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle);
            }
        }
        public Ellipse(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = MeasureInstrument.eType.Ellipse;
            m_CenterA = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_CenterB = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_PointOnEllipse = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_a = 0.0;
            m_b = 0.0;
            m_Circumfence = 0.0;
            m_Area = 0.0;

            // Initial colours used before any description is applied.
            m_ColorLine = System.Drawing.Color.Red;
            m_ColorHandle = System.Drawing.Color.Blue;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);

            Property.Get(Description, ID.CenterA, ref m_CenterA);
            Property.Get(Description, ID.CenterB, ref m_CenterB);
            Property.Get(Description, ID.PointOnEllipse, ref m_PointOnEllipse);
            Property.Get(Description, ID.a, ref m_a);
            Property.Get(Description, ID.b, ref m_b);
            Property.Get(Description, ID.U, ref m_Circumfence);
            Property.Get(Description, ID.A, ref m_Area);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            // The results a, b, U and A are not added. Only the colours and the three defining
            // points go out.
            Property.Add(Description, ID.ColorLine, m_ColorLine);
            Property.Add(Description, ID.ColorHandle, m_ColorHandle);

            Property.Add(Description, ID.CenterA, m_CenterA, CoordType);
            Property.Add(Description, ID.CenterB, m_CenterB, CoordType);
            Property.Add(Description, ID.PointOnEllipse, m_PointOnEllipse, CoordType);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            UpdateCoordinate(m_CenterA, ID.CenterA, ref coord);
            UpdateCoordinate(m_CenterB, ID.CenterB, ref coord);
            UpdateCoordinate(m_PointOnEllipse, ID.PointOnEllipse, ref coord);
        }

        public override string ToString()
        {
            // Shows only circumference and area, not a or b.
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ")" + " U=" + Circumfence.ToString() + " A=" + Area.ToString();
        }
    }
}
