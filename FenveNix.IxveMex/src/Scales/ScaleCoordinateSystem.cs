/*
 * Models a two-axis coordinate system scale from three screen points (an origin and one point per
 * axis), a reference distance value, unit and scale type for each axis, flags for axis alignment,
 * orthogonality and grid, and three colours. Update pulls these values from a string-array
 * description through Property.Get, and GetDescriptionTagList writes them back as key/value pairs
 * through Property.Add, both using the ID keys. The two methods must stay in step, key for key, so
 * a written description can be read back. Each calls its base-class version first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.Scales
{
    public class ScaleCoordinateSystem : ScaleBase
    {
        /// <summary>
        /// String keys shared by Update and GetDescriptionTagList. Changing one breaks reading of
        /// descriptions written with the old key. The reference distance properties are stored
        /// under the PhysicalDistance keys.
        /// </summary>
        internal static class ID
        {
            public const string Origin = "Origin";
            public const string X1 = "X1";
            public const string X2 = "X2";

            public const string PhysicalDistanceValueX1 = "PhysicalDistanceValueX1";
            public const string PhysicalDistanceUnitX1 = "PhysicalDistanceUnitX1";
            public const string ScaleTypeX1 = "ScaleTypeX1";
            public const string PhysicalDistanceValueX2 = "PhysicalDistanceValueX2";
            public const string PhysicalDistanceUnitX2 = "PhysicalDistanceUnitX2";
            public const string ScaleTypeX2 = "ScaleTypeX2";

            public const string AxisParallelToScreen = "AxisParallelToScreen";
            public const string OrthogonalAxis = "OrthogonalAxis";

            public const string ShowGrid = "ShowGrid";

            public const string ColorHandle = "ColorHandle";
            public const string ColorLineX1 = "ColorLineX1";
            public const string ColorLineX2 = "ColorLineX2";
        }

        /// <summary>
        /// Linear is the only defined member and is numbered 1, so the default enum value 0 names
        /// no member; the constructor sets Linear explicitly for both axes.
        /// </summary>
        public enum eScaleType
        {
            Linear = 1
        }

        /// <summary>
        /// Screen points that define the system: one origin and one point for each of the two axes.
        /// </summary>
        private ScreenCoordinate m_Origin;
        private ScreenCoordinate m_X1;
        private ScreenCoordinate m_X2;

        /// <summary>
        /// Per-axis reference distance: a numeric value, its unit text and the scale type, kept
        /// separately for X1 and X2.
        /// </summary>
        private double m_ReferenceDistanceValueX1; 
        private string m_ReferenceDistanceUnitX1;
        private eScaleType m_ScaleTypeX1;
        private double m_ReferenceDistanceValueX2;
        private string m_ReferenceDistanceUnitX2;
        private eScaleType m_ScaleTypeX2;

        private bool m_AxisParalleToScreen;
        private bool m_OrthogonalAxis;

        private bool m_ShowGrid;

        private Color m_ColorLineX1;
        private Color m_ColorLineX2;
        private Color m_ColorHandle;

        public ScreenCoordinate Origin
        {
            get { return m_Origin; }
            // Only the three point setters go through UpdateData, which gets the key, the old
            // value, the new value and the field by reference; every other setter below assigns
            // its field directly.
            set { UpdateData(ID.Origin, m_Origin, value, ref m_Origin); }
        }
        
        public ScreenCoordinate X1
        {
            get { return m_X1; }
            set { UpdateData(ID.X1, m_X1, value, ref m_X1); }
        }
        public ScreenCoordinate X2
        {
            get { return m_X2; }
            set { UpdateData(ID.X2, m_X2, value, ref m_X2); }
        }
        
        /// <summary>
        /// Plain accessors with no checks, so any double, including zero or negative, and any
        /// string, including null, is stored as given.
        /// </summary>
        public Double ReferenceDistanceValueX1
        {
            get { return m_ReferenceDistanceValueX1; }
            set { m_ReferenceDistanceValueX1 = value; }
        }
        public string ReferenceDistanceUnitX1
        {
            get { return m_ReferenceDistanceUnitX1; }
            set { m_ReferenceDistanceUnitX1 = value; }
        }
        public eScaleType ScaleTypeX1
        {
            get { return m_ScaleTypeX1; }
            set { m_ScaleTypeX1 = value; }
        }
        
        public Double ReferenceDistanceValueX2
        {
            get { return m_ReferenceDistanceValueX2; }
            set { m_ReferenceDistanceValueX2 = value; }
        }
        public string ReferenceDistanceUnitX2
        {
            get { return m_ReferenceDistanceUnitX2; }
            set { m_ReferenceDistanceUnitX2 = value; }
        }
        public eScaleType ScaleTypeX2
        {
            get { return m_ScaleTypeX2; }
            set { m_ScaleTypeX2 = value; }
        }

        public bool AxisParalleToScreen
        {
            get { return m_AxisParalleToScreen; }
            set
            {
                m_AxisParalleToScreen = value;
            }
        }

        public bool OrthogonalAxis
        {
            get { return m_OrthogonalAxis; }
            set
            {
                m_OrthogonalAxis = value;
            }
        }

        public bool ShowGrid
        {
            get { return m_ShowGrid; }
            set
            {
                m_ShowGrid = value;
            }
        }

        public Color ColorLineX1
        {
            get { return m_ColorLineX1; }
            set
            {
                m_ColorLineX1 = value;
            }
        }
        public Color ColorLineX2
        {
            get { return m_ColorLineX2; }
            set
            {
                m_ColorLineX2 = value;
            }
        }
        public Color ColorHandle
        {
            get { return m_ColorHandle; }
            set
            {
                m_ColorHandle = value;
            }
        }

        public ScaleCoordinateSystem(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.CoordinateSystem2;

            // All three points start at zero values with a null first argument until Update or a
            // setter supplies real ones.
            m_Origin = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_X1 = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_X2 = new ScreenCoordinate(null, 0, 0, 0, 0);

            // Each axis defaults to a reference distance of 1.0 with an empty unit and linear
            // scale.
            m_ReferenceDistanceValueX1 = 1.0;
            m_ReferenceDistanceUnitX1 = "";
            m_ScaleTypeX1 = eScaleType.Linear;

            m_ReferenceDistanceValueX2 = 1.0;
            m_ReferenceDistanceUnitX2 = "";
            m_ScaleTypeX2 = eScaleType.Linear;

            m_AxisParalleToScreen = false;
            m_OrthogonalAxis = false;
            m_ShowGrid = false;

            // Default colours: X1 line red, X2 line blue, handle black.
            m_ColorLineX1 = Color.Red;
            m_ColorLineX2 = Color.Blue;
            m_ColorHandle = Color.Black;
        }

        /// <summary>
        /// Reads every field of this scale from Description by key, after the base class has read
        /// its own. Each field is passed by reference, so Property.Get decides whether it changes.
        /// </summary>
        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.PhysicalDistanceValueX1, ref m_ReferenceDistanceValueX1);
            Property.Get(Description, ID.PhysicalDistanceUnitX1, ref m_ReferenceDistanceUnitX1);
            // The enum is read through an int seeded with the current type, and whatever int comes
            // back is cast without a range check. For example, 1 yields Linear, and an undefined
            // number such as 7 is still stored as an eScaleType.
            int ScaleType = (int)m_ScaleTypeX1; Property.Get(Description, ID.ScaleTypeX1, ref ScaleType); m_ScaleTypeX1 = (eScaleType)ScaleType;
            Property.Get(Description, ID.PhysicalDistanceValueX2, ref m_ReferenceDistanceValueX2);
            Property.Get(Description, ID.PhysicalDistanceUnitX2, ref m_ReferenceDistanceUnitX2);
            // The local ScaleType declared in the X1 read is reused here for X2, from X2's current type.
            ScaleType = (int)m_ScaleTypeX2; Property.Get(Description, ID.ScaleTypeX2, ref ScaleType); m_ScaleTypeX2 = (eScaleType)ScaleType;

            // Points are read after the axis values; their keys are independent, so this order
            // does not change the result.
            Property.Get(Description, ID.Origin, ref m_Origin);
            Property.Get(Description, ID.X1, ref m_X1);
            Property.Get(Description, ID.X2, ref m_X2);

            Property.Get(Description, ID.AxisParallelToScreen, ref m_AxisParalleToScreen);
            Property.Get(Description, ID.OrthogonalAxis, ref m_OrthogonalAxis);
            Property.Get(Description, ID.ShowGrid, ref m_ShowGrid);
            Property.Get(Description, ID.ColorLineX1, ref m_ColorLineX1);
            Property.Get(Description, ID.ColorLineX2, ref m_ColorLineX2);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
        }
        /// <summary>
        /// Appends this scale's values to Description after the base entries, using the same keys
        /// that Update reads, so the output can be fed back to Update.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.PhysicalDistanceValueX1, this.ReferenceDistanceValueX1);
            Property.Add(Description, ID.PhysicalDistanceUnitX1, this.ReferenceDistanceUnitX1);
            // Scale types are written as their numbers, so Linear goes out as 1, which the int
            // path in Update maps back to Linear.
            Property.Add(Description, ID.ScaleTypeX1, Convert.ToInt32(this.ScaleTypeX1));
            Property.Add(Description, ID.PhysicalDistanceValueX2, this.ReferenceDistanceValueX2);
            Property.Add(Description, ID.PhysicalDistanceUnitX2, this.ReferenceDistanceUnitX2);
            Property.Add(Description, ID.ScaleTypeX2, Convert.ToInt32(this.ScaleTypeX2));

            // CoordType is passed only for the three points; the other values are written without
            // it.
            Property.Add(Description, ID.Origin, this.Origin, CoordType);
            Property.Add(Description, ID.X1, this.X1, CoordType);
            Property.Add(Description, ID.X2, this.X2, CoordType);

            Property.Add(Description, ID.AxisParallelToScreen, this.AxisParalleToScreen);
            Property.Add(Description, ID.OrthogonalAxis, this.OrthogonalAxis);
            Property.Add(Description, ID.ShowGrid, this.ShowGrid);
            Property.Add(Description, ID.ColorLineX1, this.ColorLineX1);
            Property.Add(Description, ID.ColorLineX2, this.ColorLineX2);
            Property.Add(Description, ID.ColorHandle, this.ColorHandle);
        }

        /// <summary>
        /// Returns a fixed label that does not depend on any field, so all instances show the same
        /// text.
        /// </summary>
        public override string ToString()
        {
            return "Coordinate System";
        }
    }
}
