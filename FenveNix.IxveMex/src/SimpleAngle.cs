/*
 * Client-side state of an angle measurement built from an origin Q and two points P1 and P2, with
 * four colours and three results: s1, s2 and a. Update copies every field from a description.
 * GetDescriptionTagList sends back the colours and the three points but none of the results.
 * CoordinateChanged offers a changed coordinate to Q, P1 and P2 in that order. Each override calls
 * the base first, so the common instrument tags come before the angle's own.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class SimpleAngle : MeasureInstrument
    {
        private ScreenCoordinate m_Q;   //origin
        private ScreenCoordinate m_P1;
        private ScreenCoordinate m_P2;
        private System.Drawing.Color m_ColorLine;
        private System.Drawing.Color m_ColorHandleOrigin;
        private System.Drawing.Color m_ColorHandleX1;
        private System.Drawing.Color m_ColorHandleX2;
        /// <summary>
        /// Results filled from tags s1, s2 and a. They start at 0.0 and have only getters, so the
        /// client never computes or changes them.
        /// </summary>
        private double m_Length1;
        private double m_Length2;
        private double m_Angle;

        /// <summary>
        /// Point setters assign directly. Unlike the colour setters they do not call UpdateData, so
        /// a new point is only passed on through GetDescriptionTagList.
        /// </summary>
        public ScreenCoordinate Q
        {
            get { return m_Q; }
            set { m_Q = value; }
        }
        public ScreenCoordinate P1
        {
            get { return m_P1; }
            set { m_P1 = value; }
        }
        public ScreenCoordinate P2
        {
            get { return m_P2; }
            set { m_P2 = value; }
        }

        public System.Drawing.Color ColorLine
        {
            get { return m_ColorLine; }
            set
            {
                // UpdateData receives the current value and the field by ref, and decides there
                // whether the field changes.
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine);
            }
        }
        public System.Drawing.Color ColorHandleOrigin
        {
            get { return m_ColorHandleOrigin; }
            set
            {
                UpdateData(ID.ColorHandleOrigin, m_ColorHandleOrigin, value, ref m_ColorHandleOrigin);
            }
        }
        public System.Drawing.Color ColorHandleX1
        {
            get { return m_ColorHandleX1; }
            set
            {
                UpdateData(ID.ColorHandleX1, m_ColorHandleX1, value, ref m_ColorHandleX1);
            }
        }
        public System.Drawing.Color ColorHandleX2
        {
            get { return m_ColorHandleX2; }
            set
            {
                UpdateData(ID.ColorHandleX2, m_ColorHandleX2, value, ref m_ColorHandleX2);
            }
        }

        public double Length1
        {
            get { return m_Length1; }
        }
        public double Length2
        {
            get { return m_Length2; }
        }
        public double Angle
        {
            get { return m_Angle; }
        }
        /// <summary>
        /// Tag names used both to read and to write. The result tags s1, s2 and a are only read.
        /// </summary>
        internal static class ID
        {
            public const string P1 = "P1";
            public const string P2 = "P2";
            public const string Q = "Q";
            public const string s1 = "s1";
            public const string s2 = "s2";
            public const string a = "a";

            public const string ColorLine = "ColorLine";
            public const string ColorHandleOrigin = "ColorHandleOrigin";
            public const string ColorHandleX1 = "ColorHandleX1";
            public const string ColorHandleX2 = "ColorHandleX2";
        }
        
        public SimpleAngle(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            // Sets the type the base reports through Type, which ToString prints as an integer.
            m_Type = MeasureInstrument.eType.Angle;
            m_P1 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Q = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_P2 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Length1 = 0.0;
            m_Length2 = 0.0;
            m_Angle = 0.0;

            m_ColorLine = System.Drawing.Color.Black;
            m_ColorHandleOrigin = System.Drawing.Color.Blue;
            m_ColorHandleX1 = System.Drawing.Color.LightGreen;
            m_ColorHandleX2 = System.Drawing.Color.DarkGreen;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandleOrigin, ref m_ColorHandleOrigin);
            Property.Get(Description, ID.ColorHandleX1, ref m_ColorHandleX1);
            Property.Get(Description, ID.ColorHandleX2, ref m_ColorHandleX2);

            Property.Get(Description, ID.P1, ref m_P1);
            Property.Get(Description, ID.Q, ref m_Q);
            Property.Get(Description, ID.P2, ref m_P2);
            Property.Get(Description, ID.s1, ref m_Length1);
            Property.Get(Description, ID.s2, ref m_Length2);
            // a is read into m_Angle. The same tag name a is used for the angle in SingleLine and
            // TriangularRuler.
            Property.Get(Description, ID.a, ref m_Angle);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            // Colours first, then points, mirroring Update. The results stay out, matching their
            // getter-only properties.
            Property.Add(Description, ID.ColorLine, m_ColorLine);
            Property.Add(Description, ID.ColorHandleOrigin, m_ColorHandleOrigin);
            Property.Add(Description, ID.ColorHandleX1, m_ColorHandleX1);
            Property.Add(Description, ID.ColorHandleX2, m_ColorHandleX2);

            Property.Add(Description, ID.P1, m_P1, CoordType);
            Property.Add(Description, ID.Q, m_Q, CoordType);
            Property.Add(Description, ID.P2, m_P2, CoordType);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            // Q is checked before the arm points. All three receive the same coord by ref.
            UpdateCoordinate(m_Q, ID.Q, ref coord);
            UpdateCoordinate(m_P1, ID.P1, ref coord);
            UpdateCoordinate(m_P2, ID.P2, ref coord);
        }

        public override string ToString()
        {
            // Labels l1, l2 and a carry Length1, Length2 and Angle.
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ")" + " l1=" + Length1.ToString() + " l2=" + Length2.ToString() + " a=" + Angle.ToString();
        }
    }
}
