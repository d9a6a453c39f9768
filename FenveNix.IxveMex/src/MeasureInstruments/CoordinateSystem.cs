/*
 * A coordinate-system instrument made of an origin screen point, two angles, two distances and
 * four colors for its line and handles. Update fills all of these from a description.
 * GetDescriptionTagList writes back the origin, colors and angles but not the distances, so
 * distances are read in and never sent out. Color setters route through UpdateData with their key.
 * CoordinateChanged hands a moved coordinate to the origin after the base class has seen it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    public class CoordinateSystem : MeasureInstrument
    {
        private ScreenCoordinate m_Origin;
        /// <summary>
        /// Index 0 is stored under key a1 and index 1 under a2.
        /// </summary>
        private Double[] m_Angle;
        /// <summary>
        /// Index 0 comes from key x1 and index 1 from x2; ToString prints them as s1 and s2.
        /// </summary>
        private Double[] m_Distance;
        private Color m_ColorLine;
        private Color m_ColorHandleOrigin;
        private Color m_ColorHandleX1;
        private Color m_ColorHandleX2;


        public ScreenCoordinate Origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        /// <summary>
        /// Unlike the color setters this assigns directly without UpdateData. Update and
        /// GetDescriptionTagList index 0 and 1, so a replacement array needs two elements.
        /// </summary>
        public Double[] Angle
        {
            set { m_Angle = value; }
            get { return m_Angle; }
        }

        /// <summary>
        /// Only a getter exists, but the returned array is the live field, so writing an element
        /// changes the instrument.
        /// </summary>
        public Double[] Distance
        {
            get { return m_Distance; }

        }

        public Color ColorLine
        {
            set 
            {
                // The setter never assigns the field itself; any change happens through the
                // reference handed to UpdateData along with the key, old and new value.
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); 
            }
            get { return m_ColorLine; }
        }

        public Color ColorHandleOrigin
        {
            set
            {
                UpdateData(ID.ColorHandleOrigin, m_ColorHandleOrigin, value, ref m_ColorHandleOrigin); 
            }
            get { return m_ColorHandleOrigin; }
        }

        public Color ColorHandleX1
        {
            set
            {
                UpdateData(ID.ColorHandleX1, m_ColorHandleX1, value, ref m_ColorHandleX1); 
            }
            get { return m_ColorHandleX1; }
        }

        public Color ColorHandleX2
        {
            set
            {
                UpdateData(ID.ColorHandleX2, m_ColorHandleX2, value, ref m_ColorHandleX2); 
            }
            get { return m_ColorHandleX2; }
        }


        /// <summary>
        /// Key names used both when reading a description and when building the tag list; a1/a2
        /// hold the angles and x1/x2 the distances.
        /// </summary>
        internal static class ID
        {
            public const String Origin = "Origin";
            public const String ColorLine = "ColorLine";
            public const String ColorHandleOrigin = "ColorHandleOrigin";
            public const String ColorHandleX1 = "ColorHandleX1";
            public const String ColorHandleX2 = "ColorHandleX2";

            public const String a1 = "a1";
            public const String a2 = "a2";
            public const String x1 = "x1";
            public const String x2 = "x2";
        }

        public CoordinateSystem(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.CoordinateSystem;

            // A fresh instance starts at the zero origin with zero angles and distances, a black
            // line and blue, light-green and dark-green handles.
            m_Origin = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Angle = new double[2];
            m_Angle[0] = 0;
            m_Angle[1] = 0;
            m_Distance = new double[2];
            m_Distance[0] = 0;
            m_Distance[1] = 0;
            m_ColorLine = Color.Black;
            m_ColorHandleOrigin = Color.Blue;
            m_ColorHandleX1 = Color.LightGreen;
            m_ColorHandleX2 = Color.DarkGreen;
        }


        public override void Update(string[] Description)
        {
            base.Update(Description);
            Property.Get(Description,ID.Origin, ref m_Origin);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandleOrigin, ref m_ColorHandleOrigin);
            Property.Get(Description, ID.ColorHandleX1, ref m_ColorHandleX1);
            Property.Get(Description, ID.ColorHandleX2, ref m_ColorHandleX2);
            // Angle and distance entries are filled in place through references to the array
            // elements, so the arrays themselves stay the same objects.
            Property.Get(Description, ID.a1, ref m_Angle[0]);
            Property.Get(Description, ID.a2, ref m_Angle[1]);
            Property.Get(Description, ID.x1, ref m_Distance[0]);
            Property.Get(Description, ID.x2, ref m_Distance[1]);
        }


        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<String, String>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            Property.Add(Description, ID.Origin, this.Origin, CoordType);
            Property.Add(Description, ID.ColorLine, this.ColorLine);
            Property.Add(Description, ID.ColorHandleOrigin, this.ColorHandleOrigin);
            Property.Add(Description, ID.ColorHandleX1, this.ColorHandleX1);
            Property.Add(Description, ID.ColorHandleX2, this.ColorHandleX2);
            // Distances are left out, so a round trip through this list carries the origin, colors
            // and angles only.
            Property.Add(Description, ID.a1, this.Angle[0]);
            Property.Add(Description, ID.a2, this.Angle[1]);
            //no distance
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            this.UpdateCoordinate(this.Origin, ID.Origin, ref coord);
        }
        
        public override String ToString()
        {
            // Produces Name[n] (GUID) s1=… s2=…, with n the integer value of Type; for distances
            // 2.5 and 0 the tail reads s1=2.5 s2=0.
            return Name + "[" + ((Int32)Type).ToString() + "] (" + GUID + ") s1=" + Distance[0] + " s2=" + Distance[1]; 
        }
    }
}
