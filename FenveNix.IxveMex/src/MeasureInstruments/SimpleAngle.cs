/*
 * Holds the state of an angle measuring instrument: three screen points Q, P1 and P2, four colors,
 * and two lengths and an angle. Update reads every field from a string-array description received
 * through the base class. GetDescriptionTagList writes the colors and points back as key-value
 * pairs but never the lengths or the angle, so those values only flow inward. CoordinateChanged
 * passes a changed coordinate to UpdateCoordinate once for each of the three points. The
 * constructor runs the parent's pro-version check before any field is set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenveNix.IxveMex.MeasureInstruments
{
	/// <summary>
	/// Angle
	/// </summary>
    public class SimpleAngle : MeasureInstrument
    {
        /// <summary>
        /// The three point setters assign their field directly; only the color setters go through
        /// UpdateData.
        /// </summary>
        public ScreenCoordinate Q
        {
            get
            {
                return m_Q;
            }
            set
            {
                m_Q = value;
            }
        }
        private ScreenCoordinate m_Q;

        public ScreenCoordinate P1
        {
            get
            {
                return m_P1;
            }
            set
            {
                m_P1 = value;
            }
        }
        private ScreenCoordinate m_P1;

        public ScreenCoordinate P2
        {
            get
            {
                return m_P2;
            }
            set
            {
                m_P2 = value;
            }
        }
        private ScreenCoordinate m_P2;

        public System.Drawing.Color ColorLine
        {
            get
            {
                return m_ColorLine;
            }
            set
            {
                // Hands the key, the old color and the new color to the inherited UpdateData,
                // along with the field by reference so that UpdateData can store the value.
                UpdateData(ID.ColorLine,m_ColorLine, value, ref m_ColorLine);
            }
        }
        private System.Drawing.Color m_ColorLine;

        public System.Drawing.Color ColorHandleOrigin
        {
            get
            {
                return m_ColorHandleOrigin;
            }
            set
            {
                UpdateData(ID.ColorHandleOrigin, m_ColorHandleOrigin, value, ref m_ColorHandleOrigin);
            }
        }
        private System.Drawing.Color m_ColorHandleOrigin;

        public System.Drawing.Color ColorHandleX1
        {
            get
            {
                return m_ColorHandleX1;
            }
            set
            {
                UpdateData(ID.ColorHandleX1, m_ColorHandleX1, value, ref m_ColorHandleX1);
            }
        }
        private System.Drawing.Color m_ColorHandleX1;

        public System.Drawing.Color ColorHandleX2
        {
            get
            {
                return m_ColorHandleX2;
            }
            set
            {
                UpdateData(ID.ColorHandleX2, m_ColorHandleX2, value, ref m_ColorHandleX2);
            }
        }
        private System.Drawing.Color m_ColorHandleX2;

        /// <summary>
        /// Read-only. Update fills it from the key "d1", which is the string behind ID.s1.
        /// </summary>
        public MeasureValue Length1
        {
            get
            {
                return m_Length1;
            }
        }
        private MeasureValue m_Length1;

        public MeasureValue Length2
        {
            get
            {
                return m_Length2;
            }
        }
        private MeasureValue m_Length2;

        /// <summary>
        /// Read-only. Update fills it from the key "a".
        /// </summary>
        public MeasureValue Angle
        {
            get
            {
                return m_Angle;
            }
            
        }
        private MeasureValue m_Angle;


        /// <summary>
        /// Each point starts at zero with this instrument as its owner. The measured values start
        /// at 0.0 with an empty unit.
        /// </summary>
        public SimpleAngle(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            Parent.ThrowExceptionIfNotProVersion();
            m_Type = eType.Angle;
            m_P1 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Q = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_P2 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Length1 = new MeasureValue(0.0, "");
            m_Length2 = new MeasureValue(0.0, "");
            m_Angle = new MeasureValue(0.0, "");
            m_ColorLine = System.Drawing.Color.Black;
            m_ColorHandleOrigin = System.Drawing.Color.Blue;
            m_ColorHandleX1 = System.Drawing.Color.LightGreen;
            m_ColorHandleX2 = System.Drawing.Color.DarkGreen;   
        }

        /// <summary>
        /// The base entries are read first. Then come the colors, the points, and the measured
        /// values, each read into its field by reference.
        /// </summary>
        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref  m_ColorLine);
            Property.Get(Description, ID.ColorHandleOrigin, ref  m_ColorHandleOrigin);
            Property.Get(Description, ID.ColorHandleX1, ref  m_ColorHandleX1);
            Property.Get(Description, ID.ColorHandleX2, ref  m_ColorHandleX2);


            Property.Get(Description, ID.P1, ref m_P1);
            Property.Get(Description, ID.Q, ref m_Q);
            Property.Get(Description, ID.P2, ref m_P2);
            // This is the only place the lengths and the angle change, because their properties
            // have no setters.
            Property.Get(Description, ID.s1, ref m_Length1);
            Property.Get(Description, ID.s2, ref m_Length2);
            Property.Get(Description, ID.a, ref m_Angle);
        }
        /// <summary>
        /// The base entries go into the list first. The points are written in the format chosen by
        /// CoordType, and the measured lengths and angle are left out.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandleOrigin, ColorHandleOrigin);
            Property.Add(Description, ID.ColorHandleX1, ColorHandleX1);
            Property.Add(Description, ID.ColorHandleX2, ColorHandleX2);

            Property.Add(Description, ID.P1, P1, CoordType);
            Property.Add(Description, ID.Q, Q, CoordType);
            Property.Add(Description, ID.P2, P2, CoordType);
        }
        /// <summary>
        /// The same coord is passed by reference to all three calls, in the order Q, P1, P2.
        /// Anything UpdateCoordinate changes in it carries over to the next call.
        /// </summary>
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);


            UpdateCoordinate(Q,ID.Q, ref coord);
            UpdateCoordinate(P1,ID.P1, ref coord);
            UpdateCoordinate(P2,ID.P2, ref coord);
        }
        #region ToString override
        public override string ToString()
        {
            // The result looks like "Name[n] (guid) l1=… l2=… a=…", where n is the integer value
            // of Type.
            return this.Name + "[" + ((int)this.Type).ToString() + "] (" + GUID + ") " + "l1=" + this.Length1.ToString() + " l2=" + this.Length2.ToString() + " a=" + this.Angle.ToString();
        }
        #endregion

        /// <summary>
        /// These are the key strings used in descriptions. Note that s1 and s2 map to "d1" and
        /// "d2".
        /// </summary>
        internal static class ID
        {
            public const string P1 = "P1";
            public const string P2 = "P2";
            public const string Q = "Q";
            public const string s1 = "d1";
            public const string s2 = "d2";
            public const string a = "a";
            public const string ColorLine = "ColorLine";
            public const string ColorHandleOrigin = "ColorHandleOrigin";
            public const string ColorHandleX1 = "ColorHandleX1";
            public const string ColorHandleX2 = "ColorHandleX2";
        }

    }
}
