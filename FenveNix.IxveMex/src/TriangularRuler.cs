/*
 * Client-side state of a triangular ruler: an origin point, a rotation angle, line and tick
 * colours, and two results d and a. Unlike the other instruments here, its rotation is both read
 * from and written to the description. Its GetDescriptionTagList also strips the info label and
 * info colour tags from the list before adding its own. Update and CoordinateChanged follow the
 * usual pattern of base first, then the ruler's own fields.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class TriangularRuler : MeasureInstrument
    {
        private ScreenCoordinate m_Origin;
        /// <summary>
        /// Sent back under tag Rotation, unlike d and a. Its setter assigns directly.
        /// </summary>
        private double m_RotationAngle;
        /// <summary>
        /// Results from tags d and a. They are read only and never written back.
        /// </summary>
        private double m_Distance;
        private double m_Angle;

        private System.Drawing.Color m_ColorLine;
        private System.Drawing.Color m_ColorTickLine;

        public ScreenCoordinate Origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public double RotationAngle
        {
            get { return m_RotationAngle; }
            set { m_RotationAngle = value; }
        }

        public double Distance
        {
            get { return m_Distance; }
        }
        public double Angle
        {
            get { return m_Angle; }
        }

        public System.Drawing.Color ColorLine
        {
            get { return m_ColorLine; }
            set
            {
                // Colour setters go through UpdateData with the field by ref. The Origin and
                // RotationAngle setters do not.
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine);
            }
        }
        public System.Drawing.Color ColorTickLine
        {
            get { return m_ColorTickLine; }
            set
            {
                UpdateData(ID.ColorTickLine, m_ColorTickLine, value, ref m_ColorTickLine);
            }
        }

        internal static class ID
        {
            public const string Origin = "Origin";
            public const string ColorLine = "ColorLine";
            public const string ColorTickLine = "ColorTickLine";
            public const string Rotation = "Rotation";

            public const string d = "d";
            public const string a = "a";
        }

        public TriangularRuler(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = MeasureInstrument.eType.TriangularRuler;
            m_Origin = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_RotationAngle = 0.0;
            m_Distance = 0.0;
            m_Angle = 0.0;

            m_ColorLine = System.Drawing.Color.Green;
            m_ColorTickLine = System.Drawing.Color.Yellow;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorTickLine, ref m_ColorTickLine);

            Property.Get(Description, ID.Origin, ref m_Origin);
            Property.Get(Description, ID.Rotation, ref m_RotationAngle);

            Property.Get(Description, ID.d, ref m_Distance);
            Property.Get(Description, ID.a, ref m_Angle);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            // Runs after the base call, so it acts on the list the base has just filled. The info
            // text, border and background colours and the info label are taken out for this
            // instrument.
            Property.Remove(Description, global::FenveNix.IxveMex.MeasureInstrument.ID.ColorInfoText);
            Property.Remove(Description, global::FenveNix.IxveMex.MeasureInstrument.ID.ColorInfoBorder);
            Property.Remove(Description, global::FenveNix.IxveMex.MeasureInstrument.ID.ColorInfoBackground);
            Property.Remove(Description, global::FenveNix.IxveMex.MeasureInstrument.ID.InfoLabel);

            Property.Add(Description, ID.ColorLine, m_ColorLine);
            Property.Add(Description, ID.ColorTickLine, m_ColorTickLine);

            Property.Add(Description, ID.Origin, m_Origin, CoordType);
            // Rotation goes out as a plain number. d and a do not go out.
            Property.Add(Description, ID.Rotation, m_RotationAngle);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            // Origin is the only point, so it is the only coordinate checked.
            UpdateCoordinate(m_Origin, ID.Origin, ref coord);
        }

        public override string ToString()
        {
            // Shows the results d and a. Origin and rotation are not printed.
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ")" + " d=" + Distance.ToString() + " a=" + Angle.ToString();
        }
    }
}
