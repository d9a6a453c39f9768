/*
 * Client-side state of a straight-line measurement between points A and B, with colours for the
 * line and its two end handles and the results s and a. Update fills all fields from the
 * description array. GetDescriptionTagList writes the colours and both points back under the same
 * tags. CoordinateChanged offers a changed coordinate to A and then B, after the base has seen it.
 * Length and Angle have no setters and are only refreshed by Update.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class SingleLine : MeasureInstrument
    {
        /// <summary>
        /// End points. Their setters replace the instance directly and send nothing.
        /// </summary>
        private ScreenCoordinate m_A;
        private ScreenCoordinate m_B;
        /// <summary>
        /// Read from tags s and a. Both start at 0.0.
        /// </summary>
        private double m_Length;
        private double m_Angle;

        private System.Drawing.Color m_ColorLine;
        private System.Drawing.Color m_ColorStartHandle;
        private System.Drawing.Color m_ColorEndHandle;

        public ScreenCoordinate A
        {
            get { return m_A; }
            set { m_A = value; }
        }
        public ScreenCoordinate B
        {
            get { return m_B; }
            set { m_B = value; }
        }
        public double Length
        {
            get { return m_Length; }
        }
        public double Angle
        {
            get { return m_Angle; }
        }

        public System.Drawing.Color ColorLine
        {
            get { return m_ColorLine; }
            set
            {
                // Goes through UpdateData with the field by ref, unlike A and B, which assign
                // directly.
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine);
            }
        }

        public System.Drawing.Color ColorStartHandle
        {
            get { return m_ColorStartHandle; }
            set
            {
                UpdateData(ID.ColorStartHandle, m_ColorStartHandle, value, ref m_ColorStartHandle);
            }
        }

        public System.Drawing.Color ColorEndHandle
        {
            get { return m_ColorEndHandle; }
            set
            {
                UpdateData(ID.ColorEndHandle, m_ColorEndHandle, value, ref m_ColorEndHandle);
            }
        }
        /// <summary>
        /// Tag names for reading and writing. ColorStartHandle and ColorEndHandle are the ones this
        /// class uses for its handles.
        /// </summary>
        internal static class ID
        {
            public const string A = "A";
            public const string B = "B";
            public const string s = "s";
            public const string a = "a";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
            public const string ColorStartHandle = "ColorStartHandle";
            public const string ColorEndHandle = "ColorEndHandle";
        }
        
        public SingleLine(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = MeasureInstrument.eType.SingleLine;
            m_A = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_B = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Length = 0.0;
            m_Angle = 0.0;

            m_ColorLine = System.Drawing.Color.Black;
            m_ColorStartHandle = System.Drawing.Color.LightGreen;
            m_ColorEndHandle = System.Drawing.Color.DarkGreen;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorStartHandle, ref m_ColorStartHandle);
            Property.Get(Description, ID.ColorEndHandle, ref m_ColorEndHandle);

            Property.Get(Description, ID.A, ref m_A);
            Property.Get(Description, ID.B, ref m_B);
            // s and a are inputs only. GetDescriptionTagList below never writes them.
            Property.Get(Description, ID.s, ref m_Length);
            Property.Get(Description, ID.a, ref m_Angle);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            Property.Add(Description, ID.ColorLine, m_ColorLine);
            Property.Add(Description, ID.ColorStartHandle, m_ColorStartHandle);
            Property.Add(Description, ID.ColorEndHandle, m_ColorEndHandle);

            // CoordType is passed through to Property.Add for each point. The colours take no
            // type.
            Property.Add(Description, ID.A, m_A, CoordType);
            Property.Add(Description, ID.B, m_B, CoordType);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            // A before B. Both get the same coord by ref after the base has processed it.
            UpdateCoordinate(m_A, ID.A, ref coord);
            UpdateCoordinate(m_B, ID.B, ref coord);
        }

        public override string ToString()
        {
            // l shows Length and a shows Angle.
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ")" + " l=" + Length.ToString() + " a=" + Angle.ToString();
        }
    }
}
