/*
 * Holds the settings of a two-axis scale. The X and Y axes each have two screen points, two
 * reference values, a unit and a scale type, and there is also a grid flag and two line colors.
 * Update reads all of these from a description, and GetDescriptionTagList writes them back in the
 * same groups, so each setting makes a round trip. Scale types travel as integers and are cast
 * back on reading. The constructor runs the parent's pro-version check first, and the class has no
 * CoordinateChanged override.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenveNix.IxveMex.Scales
{
    public class ScaleCoordinateSystem1 : ScaleBase
    {
        #region Properties

        /// <summary>
        /// The four point setters go through UpdateData; every other setter in this class assigns
        /// its field directly.
        /// </summary>
        public ScreenCoordinate X1
        {
            get
            {
                return m_X1;
            }
            set
            {
                UpdateData(ID.X1,m_X1, value, ref m_X1);
            }
        }
        private ScreenCoordinate m_X1;

        public ScreenCoordinate X2
        {
            get
            {
                return m_X2;
            }
            set
            {
                UpdateData(ID.X2,m_X2, value, ref m_X2);
            }
        }
        private ScreenCoordinate m_X2;

		public ScreenCoordinate Y1
		{
			get
			{
				return m_Y1;
			}
			set
			{
				UpdateData(ID.Y1, m_Y1, value, ref m_Y1);
			}
		}
		private ScreenCoordinate m_Y1;

		public ScreenCoordinate Y2
		{
			get
			{
				return m_Y2;
			}
			set
			{
				UpdateData(ID.Y2, m_Y2, value, ref m_Y2);
			}
		}
		private ScreenCoordinate m_Y2;

        /// <summary>
        /// Travels under the key "ReferenceLineValueX1", not under the name of its ID constant.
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

        public string ReferenceDistanceUnitX
        {
            get
            {
                return m_ReferenceDistanceUnitX;
            }
            set
            {
                m_ReferenceDistanceUnitX = value;
            }
        }
        private string m_ReferenceDistanceUnitX;

        /// <summary>
        /// Sent as an int through Convert.ToInt32, for example Logarithmic becomes 3.
        /// </summary>
        public eScaleType ScaleTypeX
        {
            get
            {
                return m_ScaleTypeX;
            }
            set
            {
                m_ScaleTypeX = value;
            }
        }
        private eScaleType m_ScaleTypeX;

		public double ReferenceDistanceValueY1
		{
			get
			{
				return m_ReferenceDistanceValueY1;
			}
			set
			{
				m_ReferenceDistanceValueY1 = value;
			}
		}
		private double m_ReferenceDistanceValueY1;

		public double ReferenceDistanceValueY2
		{
			get
			{
				return m_ReferenceDistanceValueY2;
			}
			set
			{
				m_ReferenceDistanceValueY2 = value;
			}
		}
		private double m_ReferenceDistanceValueY2;

		public string ReferenceDistanceUnitY
		{
			get
			{
				return m_ReferenceDistanceUnitY;
			}
			set
			{
				m_ReferenceDistanceUnitY = value;
			}
		}
		private string m_ReferenceDistanceUnitY;

		public eScaleType ScaleTypeY
		{
			get
			{
				return m_ScaleTypeY;
			}
			set
			{
				m_ScaleTypeY = value;
			}
		}
		private eScaleType m_ScaleTypeY;

        /// <summary>
        /// Read from and written to the key "ShowGrid".
        /// </summary>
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

        public System.Drawing.Color ColorLineX
        {
            get
            {
                return m_ColorLineX;
            }
            set
            {
                m_ColorLineX = value;
            }
        }
        private System.Drawing.Color m_ColorLineX;

        public System.Drawing.Color ColorLineY
        {
            get
            {
                return m_ColorLineY;
            }
            set
            {
                m_ColorLineY = value;
            }
        }
        private System.Drawing.Color m_ColorLineY;
        #endregion

        /// <summary>
        /// The defaults are 10 and 30 for the X reference values, 1 and 2 for Y, empty units,
        /// linear scales, no grid, and a red X line with a blue Y line.
        /// </summary>
        public ScaleCoordinateSystem1(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            Parent.ThrowExceptionIfNotProVersion();
            m_Type = eType.CoordinateSystem1;
            // Unlike the measure instruments, these points are created with a null owner.
            m_X1 = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_X2 = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_ReferenceDistanceValueX1 = 10;
			m_ReferenceDistanceValueX2 = 30;
            m_ReferenceDistanceUnitX = "";
            m_ScaleTypeX = eScaleType.Linear;
			m_Y1 = new ScreenCoordinate(null, 0, 0, 0, 0);
			m_Y2 = new ScreenCoordinate(null, 0, 0, 0, 0);
			m_ReferenceDistanceValueY1 = 1;
			m_ReferenceDistanceValueY2 = 2;
			m_ReferenceDistanceUnitY = "";
			m_ScaleTypeY = eScaleType.Linear;
            m_ShowGrid = false;
            m_ColorLineX = System.Drawing.Color.Red;
            m_ColorLineY = System.Drawing.Color.Blue;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            // Each axis's values, unit and type are read together, X before Y.
            Property.Get(Description, ID.PhysicalDistanceValueX1, ref m_ReferenceDistanceValueX1);
            Property.Get(Description, ID.PhysicalDistanceValueX2, ref m_ReferenceDistanceValueX2);
            Property.Get(Description, ID.PhysicalDistanceUnitX, ref m_ReferenceDistanceUnitX);
            // Property.Get fills an int here. The local starts at the current type, and whatever
            // int comes back is cast without a range check, so 5 would give an eScaleType with no
            // named member.
            int _ScaleType = (int)m_ScaleTypeX;
            Property.Get(Description, ID.ScaleTypeX, ref _ScaleType);
            m_ScaleTypeX = (eScaleType)_ScaleType;
			Property.Get(Description, ID.PhysicalDistanceValueY1, ref m_ReferenceDistanceValueY1);
			Property.Get(Description, ID.PhysicalDistanceValueY2, ref m_ReferenceDistanceValueY2);
			Property.Get(Description, ID.PhysicalDistanceUnitY, ref m_ReferenceDistanceUnitY);
			// Reuses the local, starting at the current Y scale type.
			_ScaleType = (int)m_ScaleTypeY;
			Property.Get(Description, ID.ScaleTypeY, ref _ScaleType);
			m_ScaleTypeY = (eScaleType)_ScaleType;


			// The points, the grid flag and the colors are read after both axes' scale settings.
			Property.Get(Description, ID.X1, ref m_X1);
            Property.Get(Description, ID.X2, ref m_X2);
            Property.Get(Description, ID.Y1, ref m_Y1);
            Property.Get(Description, ID.Y2, ref m_Y2);
            Property.Get(Description, ID.ShowGrid, ref m_ShowGrid);
            Property.Get(Description, ID.ColorLineX, ref m_ColorLineX);
            Property.Get(Description, ID.ColorLineY, ref m_ColorLineY);

        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description)
        {
            // Entries are appended after the base entries, in the same groups as Update reads
            // them.
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.PhysicalDistanceValueX1, ReferenceDistanceValueX1);
			Property.Add(Description, ID.PhysicalDistanceValueX2, ReferenceDistanceValueX2);
			Property.Add(Description, ID.PhysicalDistanceUnitX, ReferenceDistanceUnitX);
            Property.Add(Description, ID.ScaleTypeX, Convert.ToInt32(ScaleTypeX));
			Property.Add(Description, ID.PhysicalDistanceValueY1, ReferenceDistanceValueY1);
			Property.Add(Description, ID.PhysicalDistanceValueY2, ReferenceDistanceValueY2);
			Property.Add(Description, ID.PhysicalDistanceUnitY, ReferenceDistanceUnitY);
			Property.Add(Description, ID.ScaleTypeY, Convert.ToInt32(ScaleTypeY));

            // The points are written in the format chosen by CoordType.
            Property.Add(Description, ID.X1, X1, CoordType);
            Property.Add(Description, ID.X2, X2, CoordType);
            Property.Add(Description, ID.Y1, Y1, CoordType);
            Property.Add(Description, ID.Y2, Y2, CoordType);

            Property.Add(Description, ID.ShowGrid, ShowGrid);
            Property.Add(Description, ID.ColorLineX, ColorLineX);
            Property.Add(Description, ID.ColorLineY, ColorLineY);
        }
        #region ToString override
        public override string ToString()
        {
            // This is a fixed label and carries none of the scale's values.
            return "Coordinate System 1";
        }
        #endregion

        /// <summary>
        /// The value keys map to "ReferenceLineValue…" strings, while the unit keys map to
        /// "PhysicalDistanceUnit…". The strings, not the constant names, appear in descriptions.
        /// </summary>
        internal static class ID
        {
            public const string X1 = "X1";
            public const string X2 = "X2";
			public const string Y1 = "Y1";
			public const string Y2 = "Y2";
            public const string PhysicalDistanceValueX1 = "ReferenceLineValueX1";
			public const string PhysicalDistanceValueX2 = "ReferenceLineValueX2";
			public const string PhysicalDistanceUnitX = "PhysicalDistanceUnitX";
            public const string ScaleTypeX = "ScaleTypeX";
			public const string PhysicalDistanceValueY1 = "ReferenceLineValueY1";
			public const string PhysicalDistanceValueY2 = "ReferenceLineValueY2";
			public const string PhysicalDistanceUnitY = "PhysicalDistanceUnitY";
			public const string ScaleTypeY = "ScaleTypeY";
			public const string ShowGrid = "ShowGrid";
            public const string ColorLineX = "ColorLineX";
            public const string ColorLineY = "ColorLineY";
        }

        /// <summary>
        /// The explicit numbers 1, 2 and 3 are what travels in descriptions.
        /// </summary>
        public enum eScaleType
        {
            Linear = 1,
            Invers = 2,
            Logarithmic = 3
        }
    }
}
