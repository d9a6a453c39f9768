/*
 * Mirrors an instrument built from three circles, each given by three points, with a radius per
 * circle and one distance "d". Point keys combine a 1-based circle number with a letter A to C,
 * for example "Point2OnCircle_CircleB". Update reads colors, the nine points, the three radii and
 * the distance through Property.Get. GetDescriptionTagList writes colors and points, and
 * CoordinateChanged offers a coordinate to all nine points. All three loops build the key the same
 * way, so changing the format in one place needs the same change in the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex
{
    public class ThreeCircleCenterOffset : MeasureInstrument
    {

        internal static class ID
        {
            /// <summary>
            /// With "2" as argument this yields "r2"; the radius index is 1-based.
            /// </summary>
            public const String rX = "r{0:g}";
            public const String d = "d";
            /// <summary>
            /// The first slot is the circle number as a string and the second is a char from 'A' +
            /// j; i = 0, j = 2 gives "Point1OnCircle_CircleC".
            /// </summary>
            public const String PointXOnCircle_CircleY = "Point{0:g}OnCircle_Circle{1:g}";
            public const String ColorLine = "ColorLine";
            public const String ColorHandle = "ColorHandle";
        }
      
        /// <summary>
        /// A jagged array of three rows with three points each; row i is circle i + 1 and column j
        /// is letter 'A' + j.
        /// </summary>
        private ScreenCoordinate[][] m_CirclePoint;
        private Double[] m_Radius;
        private Double m_Distance;
        private Color m_ColorLine;
        private Color m_ColorHandle;

        public ScreenCoordinate[][] CirclePoint
        {
            get { return m_CirclePoint; }
            set { m_CirclePoint = value; }
        }
        public Double[] Radius
        {
            get { return m_Radius; }
        }
        public Double Distance
        {
            get { return m_Distance; }
        }
        public Color ColorLine
        {
            get { return m_ColorLine; }
            set { UpdateData("ColorLine", m_ColorLine, value, ref m_ColorLine); }
        }
        public Color ColorHandle
        {
            get { return m_ColorHandle; }
            set { UpdateData("ColorHandle", m_ColorHandle, value, ref m_ColorHandle); }
        }

        public ThreeCircleCenterOffset(IxveMexRemoteAPI Parent)
            :
            base(Parent)
        {
            m_Type = eType.ThreeCircleCenterOffset;
            // Each inner array has to be allocated before the nested loop can fill it; an
            // unallocated row would throw a NullReferenceException at m_CirclePoint[i][j].
            m_CirclePoint = new ScreenCoordinate[3][];
            m_CirclePoint[0] = new ScreenCoordinate[3];
            m_CirclePoint[1] = new ScreenCoordinate[3];
            m_CirclePoint[2] = new ScreenCoordinate[3];
            m_Radius = new Double[3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    m_CirclePoint[i][j] = new ScreenCoordinate(this, 0, 0, 0, 0);
                }
                m_Radius[i] = 0;
            }
            m_Distance = 0;
            m_ColorLine = Color.Red;
            m_ColorHandle = Color.Blue;
        }


        public override void Update(String[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Convert.ToChar((Int32)'A' + j) maps j = 0, 1, 2 to 'A', 'B', 'C'.
                    Property.Get(Description, String.Format(ID.PointXOnCircle_CircleY,(i + 1).ToString(), Convert.ToChar((Int32)'A' + j)), ref m_CirclePoint[i][j]);
                }
                // Read once per circle after its three points, under "r1" to "r3".
                Property.Get(Description, String.Format(ID.rX, (i + 1).ToString()), ref m_Radius[i]);
            }
            Property.Get(Description, ID.d, ref m_Distance);
        }


        /// <summary>
        /// Radii and distance are not added; only colors and the nine points are written.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<String, String>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Property.Add(Description, String.Format(ID.PointXOnCircle_CircleY, (i + 1).ToString(), Convert.ToChar((Int32)'A' + j)), m_CirclePoint[i][j], CoordType);
                }
            }
        }


        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // All nine points receive the same coord by ref, circle by circle and letter
                    // by letter.
                    UpdateCoordinate(m_CirclePoint[i][j], String.Format(ID.PointXOnCircle_CircleY, (i + 1).ToString(), Convert.ToChar((Int32)'A' + j)), ref coord);
                }
            }
        }

        public override String ToString()
        {
            // Only the distance is shown; the three radii are left out.
            return (Name + "[" + ((Int32)Type) + "] (" + GUID + ") " + ID.d + "=" + Distance);
        }
    }
}
