/*
 * Holds the settings of a scale with an origin and two axes, X1 and X2. Each axis has a reference
 * value, a unit and a scale type, and there are flags for a screen-parallel axis, orthogonal axes
 * and a grid, plus three colors. Update reads each setting from a description, and
 * GetDescriptionTagList writes them back in the same groups, with scale types carried as integers.
 * The constructor runs the parent's pro-version check first. The class's own eScaleType has only
 * the values 1 and 3.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenveNix.IxveMex.Scales
{
    public class ScaleCoordinateSystem2 : ScaleBase
    {
        #region Properties

		/// <summary>
		/// Origin of the coordinate
		/// </summary>
        public ScreenCoordinate Origin
        {
            get
            {
                return m_Origin;
            }
            set
            {
                // The setters for Origin, X1 and X2 go through UpdateData; every other property
                // here assigns its field directly.
                UpdateData(ID.Origin, m_Origin, value, ref m_Origin);
            }
        }
        private ScreenCoordinate m_Origin;

		/// <summary>
		/// First reference point to calculate axis x1
		/// </summary>
        public ScreenCoordinate X1
        {
            get
            {
                return m_X1;
            }
            set
            {
				UpdateData(ID.X1, m_X1, value, ref m_X1);
            }
        }
        private ScreenCoordinate m_X1;

		/// <summary>
		/// Second reference point to calculate axis x1
		/// </summary>
        public ScreenCoordinate X2
        {
            get
            {
                return m_X2;
            }
            set
            {
				UpdateData(ID.X2, m_X2, value, ref m_X2);
            }
        }
        private ScreenCoordinate m_X2;

        #region ScaleX1

        /// <summary>
        /// Travels under the key "PhysicalDistanceValueX1". This differs from the
        /// "ReferenceLineValue…" keys in ScaleCoordinateSystem1.
        /// </summary>
        public double ReferenceDistanceValueX1
        {
            get
            {
                return m_ReferenceDistanceValueX1;
            }
            set
            {
                m_ReferenceDistanceValueX1 = value;
            }
        }
        private double m_ReferenceDistanceValueX1;

        public string ReferenceDistanceUnitX1
        {
            get
            {
                return m_ReferenceDistanceUnitX1;
            }
            set
            {
                m_ReferenceDistanceUnitX1 = value;
            }
        }
        private string m_ReferenceDistanceUnitX1;

        /// <summary>
        /// Sent as an int through Convert.ToInt32, so Linear is written as 1.
        /// </summary>
        public eScaleType ScaleTypeX1
        {
            get
            {
                return m_ScaleTypeX1;
            }
            set
            {
                m_ScaleTypeX1 = value;
            }
        }
        private eScaleType m_ScaleTypeX1;
        #endregion

        #region ScaleX2
        public double ReferenceDistanceValueX2
        {
            get
            {
                return m_ReferenceDistanceValueX2;
            }
            set
            {
                m_ReferenceDistanceValueX2 = value;
            }
        }
        private double m_ReferenceDistanceValueX2;

		public string ReferenceDistanceUnitX2
		{
			get
			{
				return m_ReferenceDistanceUnitX2;
			}
			set
			{
				m_ReferenceDistanceUnitX2 = value;
			}
		}
		private string m_ReferenceDistanceUnitX2;

		public eScaleType ScaleTypeX2
		{
			get
			{
				return m_ScaleTypeX2;
			}
			set
			{
				m_ScaleTypeX2 = value;
			}
		}
        private eScaleType m_ScaleTypeX2;
        #endregion

        /// <summary>
        /// Read from and written to the key "AxisParallelToScreen".
        /// </summary>
        public bool AxisParalleToScreen
        {
            get
            {
                return m_AxisParalleToScreen;
            }
            set
            {
                m_AxisParalleToScreen = value;
            }
        }
        private bool m_AxisParalleToScreen;

        /// <summary>
        /// Read from and written to the key "OrthogonalAxis".
        /// </summary>
        public bool OrthogonalAxis
        {
            get
            {
                return m_OrthogonalAxis;
            }
            set
            {
                m_OrthogonalAxis = value;
            }
        }
        private bool m_OrthogonalAxis;

        public bool ShowGrid
        {
            get
            {
                return m_ShowGrid;
            }
            set
            {
                m_ShowGrid = value;
            }
        }
        private bool m_ShowGrid;

		/// <summary>
		/// Line color at axis X1
		/// </summary>
        public System.Drawing.Color ColorLineX1
        {
            get
            {
                return m_ColorLineX1;
            }
            set
            {
                m_ColorLineX1 = value;
            }
        }
        private System.Drawing.Color m_ColorLineX1;

		/// <summary>
		/// Line color at axis X2
		/// </summary>
        public System.Drawing.Color ColorLineX2
        {
            get
            {
                return m_ColorLineX2;
            }
            set
            {
                m_ColorLineX2 = value;
            }
        }
        private System.Drawing.Color m_ColorLineX2;

		/// <summary>
		/// Color of the handles (points for editing)
		/// </summary>
        public System.Drawing.Color ColorHandle
        {
            get
            {
                return m_ColorHandle;
            }
            set
            {
                m_ColorHandle = value;
            }
        }
        private System.Drawing.Color m_ColorHandle;

        #endregion
        #region Init

        public ScaleCoordinateSystem2(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            Parent.ThrowExceptionIfNotProVersion();
            // The defaults are 1 for both reference values, empty units, linear scales, all flags
            // false, red X1, blue X2, and black handles.
            m_Type = eType.CoordinateSystem2;
            // The points start at zero with a null owner.
            m_Origin = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_X1 = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_X2 = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_ReferenceDistanceValueX1 = 1;
            m_ReferenceDistanceUnitX1 = "";
            m_ScaleTypeX1 = eScaleType.Linear;
            m_ReferenceDistanceValueX2 = 1;
            m_ReferenceDistanceUnitX2 = "";
            m_ScaleTypeX2 = eScaleType.Linear;
            m_AxisParalleToScreen = false;
            m_OrthogonalAxis = false;
            m_ShowGrid = false;
            m_ColorLineX1 = System.Drawing.Color.Red;
            m_ColorLineX2 = System.Drawing.Color.Blue;
            m_ColorHandle = System.Drawing.Color.Black;
        }
        #endregion
        #region Update & Description
        public override void Update(string[] Description)
        {
            base.Update(Description);

            // The value and unit for X1 are read straight into their fields by reference.
            Property.Get(Description, ID.PhysicalDistanceValueX1, ref m_ReferenceDistanceValueX1);
            Property.Get(Description, ID.PhysicalDistanceUnitX1, ref m_ReferenceDistanceUnitX1);
            // Starts at the current type, so a description without the key keeps it.
            int _ScaleType = (int)m_ScaleTypeX1;
            Property.Get(Description, ID.ScaleTypeX1, ref _ScaleType);
            m_ScaleTypeX1 = (eScaleType)_ScaleType;

            Property.Get(Description, ID.PhysicalDistanceValueX2, ref m_ReferenceDistanceValueX2);
            Property.Get(Description, ID.PhysicalDistanceUnitX2, ref m_ReferenceDistanceUnitX2);
            // The same local is reused for axis X2, starting at that axis's current type.
            _ScaleType = (int)m_ScaleTypeX2;
            Property.Get(Description, ID.ScaleTypeX2, ref _ScaleType);
            // Any int is cast without a range check, so a 2 read here gives an eScaleType with no
            // named member in this enum.
            m_ScaleTypeX2 = (eScaleType)_ScaleType;

            // The three points, the flags and the colors are read after both axes' scale settings.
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
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description)
        {
            // Entries are appended after the base entries, with the points written in the format
            // chosen by CoordType.
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.PhysicalDistanceValueX1, ReferenceDistanceValueX1);
            Property.Add(Description, ID.PhysicalDistanceUnitX1, ReferenceDistanceUnitX1);
            Property.Add(Description, ID.ScaleTypeX1, Convert.ToInt32(ScaleTypeX1));

            Property.Add(Description, ID.PhysicalDistanceValueX2, ReferenceDistanceValueX2);
            Property.Add(Description, ID.PhysicalDistanceUnitX2, ReferenceDistanceUnitX2);
            Property.Add(Description, ID.ScaleTypeX2, Convert.ToInt32(ScaleTypeX2));

            Property.Add(Description, ID.Origin, Origin, CoordType);
            Property.Add(Description, ID.X1, X1, CoordType);
            Property.Add(Description, ID.X2, X2, CoordType);
            Property.Add(Description, ID.AxisParallelToScreen, AxisParalleToScreen);
            Property.Add(Description, ID.OrthogonalAxis, OrthogonalAxis);
            Property.Add(Description, ID.ShowGrid, ShowGrid);
            Property.Add(Description, ID.ColorLineX1, ColorLineX1);
            Property.Add(Description, ID.ColorLineX2, ColorLineX2);
            Property.Add(Description, ID.ColorHandle, ColorHandle);
        }
        #endregion


        #region ToString override

        public override string ToString()
        {
            // This is a fixed label and carries none of the scale's values.
            return "Coordinate System 2";
        }
        #endregion

        /// <summary>
        /// These are the key strings used in descriptions.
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
        /// Only 1 and 3 are named, matching the numbers of Linear and Logarithmic in
        /// ScaleCoordinateSystem1.
        /// </summary>
        public enum eScaleType
        {
            Linear = 1,
            Logarithmic = 3
        }

    }
}
