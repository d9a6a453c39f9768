/*
 * Measuring instrument with four points, P1, P2, Q1 and Q2, two lengths and an angle. Update fills
 * all of these from a split description. GetDescriptionTagList sends only the colours and points,
 * so the lengths and angle are received values. Colour setters report changes through the base
 * UpdateData, while point setters assign directly.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class TwoLines : MeasureInstrument
    {
        /// <summary>
        /// All four points start at zero and are owned by this instrument.
        /// </summary>
        ScreenCoordinate m_P1, m_P2, m_Q1, m_Q2;
        double m_Length1, m_Length2, m_Angle;
        Color m_ColorLine, m_ColorHandleLine1, m_ColorHandleLine2;

        /// <summary>
        /// Replacing a point here sends nothing; only colour changes are reported.
        /// </summary>
        public ScreenCoordinate P1 { get { return m_P1; } set { m_P1 = value; } }
        public ScreenCoordinate P2 { get { return m_P2; } set { m_P2 = value; } }
        public ScreenCoordinate Q1 { get { return m_Q1; } set { m_Q1 = value; } }
        public ScreenCoordinate Q2 { get { return m_Q2; } set { m_Q2 = value; } }

        public double Length1 { get { return m_Length1; } }
        public double Length2 { get { return m_Length2; } }
        public double Angle { get { return m_Angle; } }

        /// <summary>
        /// Each colour setter passes its own tag so the base UpdateData can send only the changed
        /// value.
        /// </summary>
        public Color ColorLine { get { return m_ColorLine; } set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); } }
        public Color ColorHandleLine1 { get { return m_ColorHandleLine1; } set { UpdateData(ID.ColorHandleLine1, m_ColorHandleLine1, value, ref m_ColorHandleLine1); } }
        public Color ColorHandleLine2 { get { return m_ColorHandleLine2; } set { UpdateData(ID.ColorHandleLine2, m_ColorHandleLine2, value, ref m_ColorHandleLine2); } }

        public TwoLines(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.TwoLines;

            m_P1 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_P2 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Q1 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Q2 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Length1 = 0;
            m_Length2 = 0;
            m_Angle = 0;
            m_ColorLine = Color.Black;
            m_ColorHandleLine1 = Color.LightGreen;
            m_ColorHandleLine2 = Color.DarkGreen;
        }

        /// <summary>
        /// The lengths arrive under tags "s1" and "s2" and the angle under "a", after the base
        /// fields, colours and points.
        /// </summary>
        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandleLine1, ref m_ColorHandleLine1);
            Property.Get(Description, ID.ColorHandleLine2, ref m_ColorHandleLine2);

            Property.Get(Description, ID.P1, ref m_P1);
            Property.Get(Description, ID.P2, ref m_P2);
            Property.Get(Description, ID.Q1, ref m_Q1);
            Property.Get(Description, ID.Q2, ref m_Q2);
            Property.Get(Description, ID.s1, ref m_Length1);
            Property.Get(Description, ID.s2, ref m_Length2);
            Property.Get(Description, ID.a, ref m_Angle);
        }

        /// <summary>
        /// Writes colours then points after the base tags; s1, s2 and a are left out.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandleLine1, ColorHandleLine1);
            Property.Add(Description, ID.ColorHandleLine2, ColorHandleLine2);
            Property.Add(Description, ID.P1, P1, CoordType);
            Property.Add(Description, ID.P2, P2, CoordType);
            Property.Add(Description, ID.Q1, Q1, CoordType);
            Property.Add(Description, ID.Q2, Q2, CoordType);
        }

        /// <summary>
        /// Each point is passed to the base UpdateCoordinate with its own tag name.
        /// </summary>
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            UpdateCoordinate(P1, ID.P1, ref coord);
            UpdateCoordinate(P2, ID.P2, ref coord);
            UpdateCoordinate(Q1, ID.Q1, ref coord);
            UpdateCoordinate(Q2, ID.Q2, ref coord);
        }

        /// <summary>
        /// For example, "Lines[16] (abc) l1=3 l2=4 a=90", where 16 is the numeric eType value.
        /// </summary>
        public override string ToString()
        {
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") l1=" + Length1.ToString() +
            " l2=" + Length2.ToString() + " a=" + Angle.ToString();
        }

        internal static class ID
        {
            public const string P1 = "P1";
            public const string P2 = "P2";
            public const string Q1 = "Q1";
            public const string Q2 = "Q2";
            public const string s1 = "s1";
            public const string s2 = "s2";
            public const string a = "a";
            public const string ColorLine = "ColorLine";
            public const string ColorHandleLine1 = "ColorHandleLine1";
            public const string ColorHandleLine2 = "ColorHandleLine2";
        }
    }
}
