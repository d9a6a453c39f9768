/*
 * Client-side model of the double-crosshair measurement tool. It holds two origin points, two
 * rotation origins, five measured values (width, height, diagonal, circumference, area) and line
 * and handle colors. Update reads them from IxveMex description tags after the base class has read
 * its own. GetDescriptionTagList sends the colors and the four points back, and CoordinateChanged
 * routes a changed coordinate to UpdateCoordinate under the same tag names. The measured values
 * have no setters and come only from incoming data, and the strings in the nested ID class tie the
 * three methods together.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Class for IxveMex's measurement tool "DoubleCrossHair"
    /// </summary>
    public class DoubleCrossHair : MeasureInstrument
    {
        /// <summary>
        /// Coordinates of origin
        /// </summary>
        private ScreenCoordinate[] m_Origin;

        /// <summary>
        /// Coordinates of origin at the moment of applying rotation
        /// </summary>
        private ScreenCoordinate[] m_RotateOrigin;

        /// <summary>
        /// measured value
        /// </summary>
        private MeasureValue m_Width;

        /// <summary>
        /// measured value
        /// </summary>
        private MeasureValue m_Height;

        /// <summary>
        /// measured value
        /// </summary>
        private MeasureValue m_Diagonale;

        /// <summary>
        /// measured value
        /// </summary>
        private MeasureValue m_Circumference;

        /// <summary>
        /// measured value
        /// </summary>
        private MeasureValue m_Area;

        /// <summary>
        /// color
        /// </summary>
        private Color m_ColorLine;

        /// <summary>
        /// color
        /// </summary>
        private Color m_ColorHandle;

        /// <summary>
        /// Expected to hold two elements; Update, GetDescriptionTagList and CoordinateChanged index
        /// 0 and 1 without checking the length.
        /// </summary>
        public ScreenCoordinate[] Origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        /// <summary>
        /// Stored under tags RotateOrigin1 and RotateOrigin2, separate from the Origin points, and
        /// sent back alongside them.
        /// </summary>
        public ScreenCoordinate[] RotateOrigin
        {
            get { return m_RotateOrigin; }
            set { m_RotateOrigin = value; }
        }
        /// <summary>
        /// Width, Height, Diagonale, Circumference and Area are read-only and come only from tags
        /// w, h, d, U and A in Update; none of them is written back as a tag.
        /// </summary>
        public MeasureValue Width
        {
            get { return m_Width; }
        }
        public MeasureValue Height
        {
            get { return m_Height; }
        }
        public MeasureValue Diagonale
        {
            get { return m_Diagonale; }
        }
        public MeasureValue Circumference
        {
            get { return m_Circumference; }
        }
        public MeasureValue Area
        {
            get { return m_Area; }
        }
        public Color ColorLine
        {
            get { return this.m_ColorLine; }
            // The change goes through UpdateData with the ColorLine tag rather than a direct
            // assignment, and the field is passed by ref so UpdateData can update it.
            set { this.UpdateData(ID.ColorLine, this.m_ColorLine, value, ref this.m_ColorLine); }
        }
        public Color ColorHandle
        {
            get { return this.m_ColorHandle; }
            set { this.UpdateData(ID.ColorHandle, this.m_ColorHandle, value, ref this.m_ColorHandle); }
        }
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="parent">parent object</param>
        public DoubleCrossHair(IxveMexRemoteAPI Parent) : base(Parent)
        {
            // Called before any field is initialised, so if it throws no partly built object is
            // left behind.
            Parent.ThrowExceptionIfNotProVersion();

            m_Type = eType.DoubleCrossHair;
            m_Width = new MeasureValue();
            m_Height = new MeasureValue();
            m_Diagonale = new MeasureValue();
            m_Circumference = new MeasureValue();
            m_Area = new MeasureValue();

            // Both arrays get exactly two points at zero coordinates owned by this instrument,
            // matching the two-pass loops in the other methods.
            m_Origin = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
                m_Origin[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_RotateOrigin = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
                m_RotateOrigin[i] = new ScreenCoordinate(this, 0, 0, 0, 0);

            // These defaults apply until an Update supplies ColorLine or ColorHandle.
            m_ColorLine = Color.Black;
            m_ColorHandle = Color.Blue;
        }

        /// <summary>
        /// Update properties
        /// </summary>
        /// <param name="Description">Measure description</param>
        public override void Update(string[] Description)
        {
            // Base tags first, then this tool's own tags from the same parts.
            base.Update(Description);

            // child members
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);

            for (int i = 0; i < 2; i++)
            {
                // For i = 0 the tags are Origin1 and RotateOrigin1, and for i = 1 they are Origin2
                // and RotateOrigin2.
                Property.Get(Description, string.Format(ID.OriginX, (i + 1).ToString()), ref m_Origin[i]);
                Property.Get(Description, string.Format(ID.RotateOriginX, (i + 1).ToString()), ref m_RotateOrigin[i]);
            }

            Property.Get(Description, ID.w, ref m_Width);
            Property.Get(Description, ID.h, ref m_Height);
            Property.Get(Description, ID.d, ref m_Diagonale);
            Property.Get(Description, ID.U, ref m_Circumference);
            Property.Get(Description, ID.A, ref m_Area);
        }

        /// <summary>
        /// Create a list of properties which represents the current state of the instrument
        /// </summary>
        /// <param name="CoordType">Coordinate type for returning information for ScreenCoordinate value</param>
        /// <param name="Description">Property list</param>


        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            // Starts with the base tags, so the list carries both the common and the tool-specific
            // entries.
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ColorLine, this.ColorLine);
            Property.Add(Description, ID.ColorHandle, this.ColorHandle);
            for (int i = 0; i < 2; i++)
            {
                // Points are emitted in the CoordType the caller asked for, in the order Origin1,
                // RotateOrigin1, Origin2, RotateOrigin2.
                Property.Add(Description, string.Format(ID.OriginX, (i + 1).ToString()), this.Origin[i], CoordType);
                Property.Add(Description, string.Format(ID.RotateOriginX, (i + 1).ToString()), this.RotateOrigin[i], CoordType);
            }
        }


        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            for (int i = 0; i < 2; i++)
            {
                // coord is passed by ref through all four calls, so each call sees what the one
                // before left in it.
                UpdateCoordinate(m_Origin[i], string.Format(ID.OriginX, (i + 1).ToString()), ref coord);
                UpdateCoordinate(m_RotateOrigin[i], string.Format(ID.RotateOriginX, (i + 1).ToString()), ref coord);
            }
        }

        public override string ToString()
        {
            // Lists width, height, circumference and area; the diagonal is not part of this text.
            return this.Name + "[" + ((int)this.Type).ToString() + "] (" + this.GUID + ") w=" + this.Width.ToString() + " h=" + this.Height.ToString() + " U=" + this.Circumference.ToString() + " A=" + this.Area.ToString();
        }
        /// <summary>
        /// Description tags
        /// </summary>
        internal static class ID
        {
            /// <summary>
            /// {0:g} is filled with the index as a string, whose format specifier is ignored,
            /// giving Origin1 and Origin2.
            /// </summary>
            public const string OriginX = "Origin{0:g}";
            public const string RotateOriginX = "RotateOrigin{0:g}";

            public const string w = "w";
            public const string h = "h";
            public const string d = "d";
            public const string U = "U";
            public const string A = "A";


            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }
    }
}
