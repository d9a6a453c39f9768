/*
 * Holds the shared state of circle measure instruments: the centre, the radius, circumference and
 * area results, the line and handle colours, and a mode that selects one of three extras (a
 * distance point, two pie points with an angle, or part values). Update pulls every value out of a
 * description string array, GetDescriptionTagList writes the editable values back as tag/value
 * pairs, and CoordinateChanged passes a changed coordinate to the centre and to the points of the
 * current mode. The mode-specific properties throw unless Mode matches, so callers set Mode before
 * touching them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    public abstract class CircleBase : MeasureInstrument
    {
        #region "Local variables"
        /// <summary>
        /// Values start at 1 and are written to and read from descriptions as integers under the
        /// CircleMeasureMode tag, so the numbers must stay stable.
        /// </summary>
        public enum eMode { Normal=1, Section=2, Part=3, DistToPoint=4 }

        // indexable, editable parameters
        private eMode m_Mode;

        #region Normal
        private ScreenCoordinate m_Center;
        #endregion

        #region DistToPoint
        /// <summary>
        /// Only readable through Distance while Mode is DistToPoint, although Update fills it in
        /// any mode.
        /// </summary>
        private MeasureValue m_Distance;
        private ScreenCoordinate	m_DistancePoint;
      #endregion

        #region Section

        /// <summary>
        /// Starts with two entries; Update, GetDescriptionTagList and CoordinateChanged address
        /// them as PiePoint1 and PiePoint2.
        /// </summary>
        private ScreenCoordinate[]	m_PiePoint;
        /// <summary>
        /// Part-mode values are set only through their properties; Update does not read them and
        /// GetDescriptionTagList does not write them.
        /// </summary>
        private double	m_PartAngle;
        private double[]m_PartPart;

        // measurement result values
        private MeasureValue	m_Angle;

        #endregion

        // editable parameters
        private Color m_ColorLine, m_ColorHandle;

        // measurement results
        private MeasureValue	m_Radius;
        private MeasureValue	m_Circumference;
        private MeasureValue	m_Area;

        #endregion

        #region "Public functions"

        /// <summary>
        /// Setting Mode only assigns the field; it changes which extra values GetDescriptionTagList
        /// and CoordinateChanged handle next.
        /// </summary>
        public eMode Mode { get { return m_Mode; }
      set { m_Mode = value; }
      }

        public ScreenCoordinate Center { get { return m_Center; }
        set
        {
            // Setting the centre throws on these three subclasses; for them m_Center changes only
            // through Update, which writes the field directly.
            if (this is CircleBy3Points || this is CircleDiameter || this is CircleInterpolation)
                throw new Exception("invalid circle type for setting center");

            m_Center = value;
        }
      }

        public MeasureValue Distance { get { 
            // Throws unless Mode is DistToPoint; for example, reading Distance on a new circle,
            // whose Mode is Normal, fails even though the field holds a zero value.
            if (Mode != eMode.DistToPoint)
                throw new Exception("invalid circle mode for returning distance");
            return m_Distance; } }

        public ScreenCoordinate DistancePoint
        {
            get
            {	if (Mode != eMode.DistToPoint)
                    throw new Exception("invalid circle mode for getting distance point");
                return m_DistancePoint;
            }
            set
            {	if (Mode != eMode.DistToPoint)
                    throw new Exception("invalid circle mode for settings distance point");
                m_DistancePoint = value;
            }
        }

        public ScreenCoordinate[] PiePoint
        {
            get
            {	if (Mode != eMode.Section)
                    throw new Exception("invalid circle mode for getting section point");
                return m_PiePoint;
            }
            set
            {	if (Mode != eMode.Section)
                    throw new Exception("invalid circle mode for settings section point");
                m_PiePoint = value;
            }
        }

        public double PartAngle
        {
            get
            {	if (Mode != eMode.Part)
                    throw new Exception("invalid circle mode for getting part angle");
                return m_PartAngle; 
            }
            set
            {	if (Mode != eMode.Part)
                    throw new Exception("invalid circle mode for settings part angle");
                m_PartAngle = value;
            }
        }

        public double[] PartPart
        {
            get
            {	if (Mode != eMode.Part)
                    throw new Exception("invalid circle mode for getting part part");
                return m_PartPart;
            }
            set
            {	if (Mode != eMode.Part)
                    throw new Exception("invalid circle mode for settings part part");
                m_PartPart = value;
            }
        }

        /// <summary>
        /// The section angle is read from tag a in Update; this getter throws outside Section mode.
        /// </summary>
        public MeasureValue Angle
        {
            get
            {
                if (Mode != eMode.Section)
                    throw new Exception("invalid circle mode for getting section angle");
                return m_Angle;
            }
        }

        public Color ColorLine
        {
            get { return m_ColorLine; }
            // Goes through the shared UpdateData helper, passing the old colour, the new colour
            // and the field to write, instead of assigning directly.
            set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); }
        }

        public Color ColorHandle
        {
            get { return m_ColorHandle; }
            set { UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle); }
        }

        /// <summary>
        /// Results are read-only: Update fills them from the r, U and A tags, and
        /// GetDescriptionTagList never writes them back.
        /// </summary>
        public MeasureValue Radius { get { return m_Radius; } }
        public MeasureValue Circumference { get { return m_Circumference; } }
        public MeasureValue Area { get { return m_Area; } }

        public CircleBase(IxveMexRemoteAPI Parent)
          : base(Parent)
        {
            // Subclasses such as CircleBy3Points overwrite this type in their own constructors
            // after this base constructor has run.
            m_Type = eType.CircleCenterRadius;

            //initialize
            m_Center = new ScreenCoordinate(this, 0, 0, 0, 0);
            // Every result and point starts as a zero value, so the getters and ToString have an
            // object to work on before the first Update.
            m_Radius = new MeasureValue(0.0, "");
            m_Circumference = new MeasureValue(0.0, "");
            m_Area = new MeasureValue(0.0, "");

            // normal mode
            m_Distance = new MeasureValue(0.0, "");
            m_Angle = new MeasureValue(0.0, "");
            m_Mode = eMode.Normal;

            // distance to point mode:
            m_DistancePoint = new ScreenCoordinate(this, 0, 0, 0, 0);

            // section mode:
            m_PiePoint = new ScreenCoordinate[2];
            // Both slots get a coordinate owned by this instrument, so GetDescriptionTagList and
            // CoordinateChanged meet no null entry in Section mode.
            for (int r = 0; r < 2; r++)
                m_PiePoint[r] = new ScreenCoordinate(this, 0, 0, 0, 0);

            // part mode:
            m_PartAngle = 0.0;
            m_PartPart = new double[2];

            // default values
            m_ColorLine = System.Drawing.Color.Red;
            m_ColorHandle = System.Drawing.Color.Blue;
        }

        public override void Update(string[] Description)
        {
            // Base values are read first, then this class's tags, then the mode, and then all
            // mode-specific fields whatever the new mode is.
            base.Update(Description);
            Property.Get(Description, ID.Center, ref m_Center);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
            Property.Get(Description, ID.r, ref m_Radius);
            Property.Get(Description, ID.U, ref m_Circumference);
            Property.Get(Description, ID.A, ref m_Area);
            // mode-related properties

            int tmp = 0;
            // The integer is cast without a range check, so a value outside 1..4 becomes an
            // unnamed eMode that matches no switch case and none of the mode checks.
            Property.Get(Description, ID.CircleMeasureMode, ref tmp);
            m_Mode = (eMode)tmp;

            Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
            Property.Get(Description, ID.d, ref m_Distance);
            // Example: vc = 0 formats PiePoint{0:g} with "1" into the tag PiePoint1; the g
            // specifier has no effect on a string argument.
            for (int vc = 0; vc < 2; vc++)
                Property.Get(Description, String.Format(ID.PiePointX, ((vc + 1).ToString())), ref m_PiePoint[vc]);
            Property.Get(Description, ID.a, ref m_Angle);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);
            // Mode is written as its integer, the same form that Update casts back.
            Property.Add(Description, ID.CircleMeasureMode, (int)m_Mode);

            // Only the current mode's points are listed, and Normal and Part add nothing; the
            // guarded getters cannot throw here because each case already matches the mode.
            switch (Mode)
            {
                case eMode.DistToPoint:
                    Property.Add(Description, ID.DistancePoint, DistancePoint, CoordType);
                    break;
                case eMode.Section:    
                    for (int q = 0; q < 2; q++)
                        Property.Add(Description, String.Format(ID.PiePointX, (q + 1).ToString()), PiePoint[q], CoordType);
                    break;
                case eMode.Part:
                    break;
            }
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            // The centre is handled in every mode, and only the current mode's extra points
            // follow.
            UpdateCoordinate(Center, ID.Center, ref coord);

            switch (Mode)
            {
                case eMode.DistToPoint:
                    UpdateCoordinate(DistancePoint, ID.DistancePoint, ref coord);
                    break;
                case eMode.Section:
                    for (int cc = 0; cc < 2; cc++)
                        UpdateCoordinate(m_PiePoint[cc], String.Format(ID.PiePointX, (cc + 1).ToString()), ref coord);
                    break;
                case eMode.Part:
                    break;
            }
        }

        public override string ToString()
        {
            // Uses the integer value of Type, giving the form Name[number] (GUID) r=… U=… A=….
            return Name + "[" + ((int)Type).ToString() 
                + "] (" + GUID
                +  ") r=" + Radius.ToString() + " U=" + Circumference.ToString() + " A=" + Area.ToString();
        }

        #endregion

        #region "Private/Internal functions"

        //
        // ##################  tag id's  ###################
        //
        internal static class ID
        {
            /// <summary>
            /// Tag keys shared by Update, GetDescriptionTagList and CoordinateChanged; a value
            /// round-trips only if reading and writing use the same key.
            /// </summary>
            public const string Center = "Center";
            public const string PointXOnCircle = "Point{0:g}OnCircle";
            public const string CircleMeasureMode = "CircleMeasureMode";
            public const string DistancePoint = "DistancePoint";
            /// <summary>
            /// {0:g} receives the 1-based index as a string, giving PiePoint1 and PiePoint2.
            /// </summary>
            public const string PiePointX = "PiePoint{0:g}";
            public const string r = "r";
            public const string U = "U";
            public const string A = "A";
            public const string d = "d";
            public const string a = "a";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }
        #endregion
    }
}
