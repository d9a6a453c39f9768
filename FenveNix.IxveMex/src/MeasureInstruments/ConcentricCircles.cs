/*
 * Client-side model of the concentric-circles measurement tool. It holds three points on a first
 * circle, one point on a second circle, two radii, a thickness value, a sensor radius and two
 * colors. Update reads these from IxveMex description tags after the base class has read its own.
 * GetDescriptionTagList writes the colors and points back as tags, and CoordinateChanged passes a
 * changed coordinate to UpdateCoordinate under the same tag names. The strings in ID are the
 * contract shared by these three methods, so a renamed tag must be changed in all of them.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    public class ConcentricCircles : MeasureInstrument
    {
        /// <summary>
        /// Description tags
        /// </summary>
        internal static class ID
        {
            /// <summary>
            /// Formatted with the indexes 1 to 3, this gives tags Point1OnCircle, Point2OnCircle
            /// and Point3OnCircle; with a string argument the g specifier is ignored.
            /// </summary>
            public const string PointXOnCircle1 = "Point{0:g}OnCircle";
            public const string PointOnCircle2 = "PointOnCircle2";

            public const string r1 = "r1";
            public const string r2 = "r2";
            public const string R = "R";
            public const string s = "s";

            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }


        /// <summary>
        /// The constructor creates this array with three elements, and Update and CoordinateChanged
        /// index 0 to 2 without checking, so a shorter array assigned through the setter makes them
        /// throw.
        /// </summary>
        private ScreenCoordinate[] m_PointOnCircle1;
        private ScreenCoordinate m_PointOnCircle2;
        private MeasureValue m_Radius1;
        private MeasureValue m_Radius2;
        private MeasureValue m_Thickness;
        private double m_SensorRadius;
        private Color m_ColorLine;
        private Color m_ColorHandle;

        public ScreenCoordinate[] PointOnCircle1
        {
            get { return (m_PointOnCircle1); }
            set { this.m_PointOnCircle1 = value; }
        }

        public ScreenCoordinate PointOnCircle2
        {
            get { return (m_PointOnCircle2); }
            set { this.m_PointOnCircle2 = value; }
        }

        /// <summary>
        /// Read-only: Radius1, Radius2 and Thickness are filled only by Update from tags r1, r2 and
        /// s, and GetDescriptionTagList does not write them back.
        /// </summary>
        public MeasureValue Radius1
        {
            get { return (m_Radius1); }
        }

        public MeasureValue Radius2
        {
            get { return (m_Radius2); }
        }

        public MeasureValue Thickness
        {
            get { return (m_Thickness); }
        }

        public double SensorRadius
        {
            get { return (m_SensorRadius); }
            // Passes tag R, the old value, the new value and the field by ref to UpdateData, which
            // decides how the change is applied; Update reads the same R tag back.
            set { this.UpdateData(ID.R, this.m_SensorRadius, value, ref this.m_SensorRadius); }
        }

        public Color ColorLine
        {
            get { return (this.m_ColorLine); }
            set { this.UpdateData(ID.ColorLine, this.m_ColorLine, value, ref this.m_ColorLine); }
        }

        public Color ColorHandle
        {
            get { return this.m_ColorHandle; }
            set { this.UpdateData(ID.ColorHandle, this.m_ColorHandle, value, ref this.m_ColorHandle); }
        }

        public ConcentricCircles(IxveMexRemoteAPI Parent) : base(Parent)
        {
            // Runs before any field is set, so if it throws the instrument is never built.
            Parent.ThrowExceptionIfNotProVersion();

            m_Type = eType.ConcentricCircles;
            m_PointOnCircle1 = new ScreenCoordinate[3];
            for (int i = 0; i < 3; i++)
                m_PointOnCircle1[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_PointOnCircle2 = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Radius1 = new MeasureValue();
            m_Radius2 = new MeasureValue();
            m_SensorRadius = 0.0;
            m_Thickness = new MeasureValue();
            m_ColorLine = Color.Red;
            m_ColorHandle = Color.Blue;
        }


        /// <summary>
        /// Update properties
        /// </summary>
        /// <param name="Description">Measure description</param>
        public override void Update(string[] Description)
        {
            // Base tags are read first, then this class's own tags from the same array.
            base.Update(Description);

            // child members
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);

            for (int i = 0; i < 3; i++)
            {
                Property.Get(Description, string.Format(ID.PointXOnCircle1, (i + 1).ToString()), ref m_PointOnCircle1[i]);
            }

            Property.Get(Description, ID.PointOnCircle2, ref m_PointOnCircle2);
            Property.Get(Description, ID.r1, ref m_Radius1);
            Property.Get(Description, ID.r2, ref m_Radius2);
            Property.Get(Description, ID.R, ref m_SensorRadius);
            Property.Get(Description, ID.s, ref m_Thickness);
        }

        /// <summary>
        /// Create a list of properties which represents the current state of the instrument
        /// </summary>
        /// <param name="CoordType">Coordinate type for returning information for ScreenCoordinate value</param>
        /// <param name="Description">Property list</param>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ColorLine, this.ColorLine);
            Property.Add(Description, ID.ColorHandle, this.ColorHandle);
            for (int i = 0; i < 3; i++)
            {
                // Uses the same formatted tag names as Update, with each point given in the
                // CoordType the caller asked for.
                Property.Add(Description, string.Format(ID.PointXOnCircle1, (i + 1).ToString()), this.PointOnCircle1[i], CoordType);
            }
            for (int i = 0; i < 2; i++)
            {
                Property.Add(Description, ID.PointOnCircle2, this.PointOnCircle2, CoordType);
            }
        }


        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            for (int i = 0; i < 3; i++)
            {
                // coord is passed by ref to each call in turn, so each UpdateCoordinate sees
                // whatever the previous call left in it.
                UpdateCoordinate(m_PointOnCircle1[i], string.Format(ID.PointXOnCircle1, (i + 1).ToString()), ref coord);
            }

            UpdateCoordinate(m_PointOnCircle2, ID.PointOnCircle2, ref coord);
        }

        public override string ToString()
        {
            // Shows only the thickness among the measured values, in the form Name[type code]
            // (GUID) s=thickness.
            return Name + "[" + ((int)this.Type).ToString() + "] (" + this.GUID + ") s=" + m_Thickness.ToString();
        }
    }
}
