/*
 * Holds the state of a triangular ruler with scale marks: an origin point, a rotation angle, two
 * colors, and a distance and an angle that are only read. Update fills the fields from a
 * description. GetDescriptionTagList first drops the info-text entries added by the base class,
 * then appends the ruler's own settings. CoordinateChanged forwards changes of the origin. Unlike
 * SimpleAngle, the constructor makes no pro-version check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenveNix.IxveMex.MeasureInstruments
{
	/// <summary>
	/// Triangular ruler (with scale marks)
	/// </summary>
    public class TriangularRuler : MeasureInstrument
    {
		public ScreenCoordinate Origin
        {
            get
            {
                return m_Origin;
            }
            set
            {
                m_Origin = value;
            }
        }
        private ScreenCoordinate m_Origin;

		/// <summary>
		/// Stored directly without UpdateData. It is read from and written to the key "Rotation" as
		/// a double.
		/// </summary>
		public double RotationAngle
        {
            get
            {
                return m_RotationAngle;
            }
            set
            {
                m_RotationAngle = value;
            }
        }
        private double m_RotationAngle;

        public MeasureValue Distance
        {
            get
            {
                return m_Distance;
            }
        }
        /// <summary>
        /// Read-only. Update fills it from the key "d".
        /// </summary>
        private MeasureValue m_Distance;

        public MeasureValue Angle
        {
            get
            {
                return m_Angle;
            }
            
        }
        private MeasureValue m_Angle;

        public System.Drawing.Color ColorLine
        {
            get
            {
                return m_ColorLine;
            }
            set
            {
                UpdateData(ID.ColorLine,m_ColorLine, value, ref m_ColorLine);
            }
        }
        private System.Drawing.Color m_ColorLine;

        public System.Drawing.Color ColorTickLine
        {
            get
            {
                return m_ColorTickLine;
            }
            set
            {
                UpdateData(ID.ColorTickLine, m_ColorTickLine, value, ref m_ColorTickLine);
            }
        }
        private System.Drawing.Color m_ColorTickLine;

        public TriangularRuler(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            // The origin starts at zero with this ruler as its owner. The rotation starts at 0.0,
            // and the measured values start at 0.0 with an empty unit.
            m_Type = eType.TriangularRuler;
            m_Origin = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_RotationAngle = 0.0;
            m_Distance = new MeasureValue(0.0, "");
            m_Angle = new MeasureValue(0.0, "");
            m_ColorLine = System.Drawing.Color.Green;
            m_ColorTickLine = System.Drawing.Color.Yellow;   
        }

        public override void Update(string[] Description)
        {
            // The base fields are read first. Distance and Angle are then set only here, from the
            // keys "d" and "a".
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorTickLine, ref m_ColorTickLine);

            Property.Get(Description, ID.Origin, ref m_Origin);
            Property.Get(Description, ID.Rotation, ref m_RotationAngle);
            Property.Get(Description, ID.d, ref m_Distance);
            Property.Get(Description, ID.a, ref m_Angle);
        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description)
        {
            // Must run before the removals below, since those entries come from the base list.
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Remove(Description, "ColorInfoText");
            Property.Remove(Description, "ColorInfoBorder");
            Property.Remove(Description, "ColorInfoBackground");
            // The key is "InfoLabel_" followed by the name of the CoordType enum member, so only
            // the label for the current coordinate type is removed.
            Property.Remove(Description, "InfoLabel_" + CoordType.ToString());

            // Distance and Angle are not written, so the description carries only settings.
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorTickLine, ColorTickLine);
            Property.Add(Description, ID.Origin, Origin, CoordType);
            Property.Add(Description, ID.Rotation, RotationAngle);
        }
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            // Origin is the ruler's only point, so it is the only one passed on.
            UpdateCoordinate(Origin, ID.Origin, ref coord);
        }
        #region ToString override
        public override string ToString()
        {
            return this.Name + "[" + ((int)this.Type).ToString() + "] (" + GUID + ") " + "d=" + this.Distance.ToString() + " a=" + this.Angle.ToString();
        }
        #endregion

        /// <summary>
        /// These are the key strings this ruler uses in descriptions.
        /// </summary>
        internal static class ID
        {
            public const string Origin = "Origin";
            public const string ColorLine = "ColorLine";
            public const string ColorTickLine = "ColorTickLine";
            public const string Rotation = "Rotation";
            public const string d = "d";
            public const string a = "a";
        }


    }
}
