/*
 * Mirrors a double cross-hair instrument: two origin points, two rotate-origin points, colors, and
 * width, height, diagonal, circumference and area. Update reads these through Property.Get, and
 * GetDescriptionTagList writes colors and the four points through Property.Add. Both use keys like
 * "Origin1" and "RotateOrigin2" built from a 1-based index. CoordinateChanged offers an incoming
 * coordinate to each of the four points through UpdateCoordinate. Keys must stay identical across
 * these methods for the values to line up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex
{
    public class DoubleCrossHair : MeasureInstrument
    {
        internal static class ID
        {
            /// <summary>
            /// {0:g} receives the index as a string, so index "1" gives "Origin1" and
            /// "RotateOrigin1".
            /// </summary>
            public const String OriginX = "Origin{0:g}";
            public const String RotateOriginX = "RotateOrigin{0:g}";
            public const String w = "w";
            public const String h = "h";
            public const String d = "d";
            public const String U = "U";
            public const String A = "A";
            public const String ColorLine = "ColorLine";
            public const String ColorHandle = "ColorHandle";
        }

        /// <summary>
        /// Two entries each; every loop in this class runs i from 0 to 1.
        /// </summary>
        private ScreenCoordinate[] m_Origin;
        private ScreenCoordinate[] m_RotateOrigin;
        /// <summary>
        /// Measured values are read-only from outside and are never set in the constructor, so they
        /// stay at the default 0 until Update.
        /// </summary>
        private Double m_Width;
        private Double m_Height;
        private Double m_Diagonale;
        private Double m_Circumfence;
        private Double m_Area;
        private Color m_ColorLine;
        private Color m_ColorHandle;

        public ScreenCoordinate[] Origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }
        public ScreenCoordinate[] RotateOrigin
        {
            get { return m_RotateOrigin; }
            set { m_RotateOrigin = value; }
        }
        public Double Width
        {
            get { return m_Width; }
        }
        public Double Height
        {
            get { return m_Height; }
        }
        public Double Diagonale
        {
            get { return m_Diagonale; }
        }
        public Double Circumfence
        {
            get { return m_Circumfence; }
        }
        public Double Area
        {
            get { return m_Area; }
        }
        public Color ColorLine
        {
            get { return m_ColorLine; }
            // The name passed must match ID.ColorLine for the value to be found under the same
            // key.
            set { UpdateData("ColorLine", m_ColorLine, value, ref m_ColorLine); }
        }
        public Color ColorHandle
        {
            get { return m_ColorHandle; }
            set { UpdateData("ColorHandle", m_ColorHandle, value, ref m_ColorHandle); }
        }

        /// <summary>
        /// All four points start at zeros with this instance as owner. Line color is black, where
        /// the other instruments in this document use red.
        /// </summary>
        public DoubleCrossHair(IxveMexRemoteAPI Parent)
            :
            base(Parent)
        {
            m_Type = eType.DoubleCrossHair;
            m_Origin = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
            {
                m_Origin[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            }
            m_RotateOrigin = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
            {
                m_RotateOrigin[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            }
            m_ColorLine = Color.Black;
            m_ColorHandle = Color.Blue;
        }


        public override void Update(String[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
            // Within one pass, Origin and RotateOrigin share the index: i = 1 reads "Origin2" and
            // then "RotateOrigin2".
            for (int i = 0; i < 2; i++)
            {
                Property.Get(Description, String.Format(ID.OriginX, (i + 1).ToString()), ref m_Origin[i]);
                Property.Get(Description, String.Format(ID.RotateOriginX, (i + 1).ToString()), ref m_RotateOrigin[i]);
            }
            Property.Get(Description, ID.w, ref m_Width);
            Property.Get(Description, ID.h, ref m_Height);
            Property.Get(Description, ID.d, ref m_Diagonale);
            Property.Get(Description, ID.U, ref m_Circumfence);
            Property.Get(Description, ID.A, ref m_Area);
        }

        /// <summary>
        /// Width, height, diagonal, circumference and area are read in Update but not added here;
        /// only colors and points are listed.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<String, String>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);
            for (int i = 0; i < 2; i++)
            {
                Property.Add(Description, String.Format(ID.OriginX, (i + 1).ToString()), m_Origin[i], CoordType);
                Property.Add(Description, String.Format(ID.RotateOriginX, (i + 1).ToString()), m_RotateOrigin[i], CoordType);
            }
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            for (int i = 0; i < 2; i++)
            {
                // coord is passed by ref to each call in turn, so each later point sees whatever
                // the earlier call left in it.
                UpdateCoordinate(m_Origin[i], String.Format(ID.OriginX, (i + 1).ToString()), ref coord);
                UpdateCoordinate(m_RotateOrigin[i], String.Format(ID.RotateOriginX, (i + 1).ToString()), ref coord);
            }
        }

        public override String ToString()
        {
            // Diagonale is not included, though it is read in Update.
            return (Name + "[" + ((Int32)Type) + "] (" + GUID + ") " + ID.w + "=" + Width + " " + ID.h + "=" + Height + " " + ID.U + "=" + Circumfence + " " + ID.A + "=" + Area);
        }
    }
}
