/*
 * Client-side model of a measuring instrument made of a line through P1 and P2 and a further point
 * X, plus a measured distance d. Update fills the points, colours and distance from a split
 * description. GetDescriptionTagList writes out the colours and points for sending. Colour setters
 * report changes through the base class's UpdateData. Point setters only replace the reference.
 * The distance has no setter and is never written out, so it only ever comes from received data.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class DistancePointToLine : MeasureInstrument
    {
        /// <summary>
        /// All three points are created with this instrument as their owner.
        /// </summary>
        ScreenCoordinate m_P1, m_P2, m_X;
        double m_Distance;
        Color m_ColorLine, m_ColorHandleLine, m_ColorHandleDistancePoint;

        public ScreenCoordinate P1 { get { return m_P1; } set { m_P1 = value; } }
        public ScreenCoordinate P2 { get { return m_P2; } set { m_P2 = value; } }
        public ScreenCoordinate X { get { return m_X; } set { m_X = value; } }
        public double Distance { get { return m_Distance; } }

        /// <summary>
        /// Colour changes go through the base UpdateData with their tag name, unlike the point
        /// setters above, which assign silently.
        /// </summary>
        public Color ColorLine { get { return m_ColorLine; } set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); } }
        public Color ColorHandleLine { get { return m_ColorHandleLine; } set { UpdateData(ID.ColorHandleLine, m_ColorHandleLine, value, ref m_ColorHandleLine); } }
        public Color ColorHandleDistancePoint { get { return m_ColorHandleDistancePoint; } set { UpdateData(ID.ColorHandleDistancePoint, m_ColorHandleDistancePoint, value, ref m_ColorHandleDistancePoint); } }


        public DistancePointToLine(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.DistPointToLine;

            m_P1 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_P2 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_X = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Distance = 0;

            m_ColorLine = Color.Red;
            m_ColorHandleLine = Color.Blue;
            m_ColorHandleDistancePoint = Color.Green;
        }

        /// <summary>
        /// The base fields are read first, then the colours, then the points, and last the distance
        /// under tag "d".
        /// </summary>
        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandleLine, ref m_ColorHandleLine);
            Property.Get(Description, ID.ColorHandleDistancePoint, ref m_ColorHandleDistancePoint);

            Property.Get(Description, ID.P1, ref m_P1);
            Property.Get(Description, ID.P2, ref m_P2);
            Property.Get(Description, ID.X, ref m_X);
            Property.Get(Description, ID.d, ref m_Distance);
        }

        /// <summary>
        /// Adds colours and points after the base tags; the distance "d" is not included, because
        /// it is a result rather than an input.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandleLine, ColorHandleLine);
            Property.Add(Description, ID.ColorHandleDistancePoint, ColorHandleDistancePoint);
            Property.Add(Description, ID.P1, P1, CoordType);
            Property.Add(Description, ID.P2, P2, CoordType);
            Property.Add(Description, ID.X, X, CoordType);
        }

        /// <summary>
        /// Each of the three points is offered to the base UpdateCoordinate together with its own
        /// tag name.
        /// </summary>
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            UpdateCoordinate(P1, ID.P1, ref coord);
            UpdateCoordinate(P2, ID.P2, ref coord);
            UpdateCoordinate(X, ID.X, ref coord);
        }

        /// <summary>
        /// For example, "Dist[17] (abc) d=2.5", where 17 is the numeric eType value.
        /// </summary>
        public override string ToString()
        {
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") d=" + Distance.ToString();
        }

        /// <summary>
        /// Tag names used in both directions, so Update and GetDescriptionTagList must keep them
        /// identical.
        /// </summary>
        internal static class ID
        {
            public const string P1 = "P1";
            public const string P2 = "P2";
            public const string X = "X";
            public const string d = "d";
            public const string ColorLine = "ColorLine";
            public const string ColorHandleLine = "ColorHandleLine";
            public const string ColorHandleDistancePoint = "ColorHandleDistancePoint";
        }
    }
}
