/*
 * Represents a single overlay point whose position comes from OvPointBase and adds a colour, a
 * size and a point style. Update and GetDescriptionTagList call the base for the coordinates and
 * then read or write the Color, Size and Style tags. The property setters go through UpdateData,
 * and CoordinateChanged only defers to the base.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.OverlayObjects
{
    public class SinglePoint : OvPointBase
    {
        // editable by the user
        private Color m_ColorPoint;

        private int m_Size;
        private OverlayObject.ePointStyle m_Style;

        #region "Public functions"

        public Color ColorPoint { get { return m_ColorPoint; }
      set { UpdateData(ID.Color, m_ColorPoint, value, ref m_ColorPoint); }
      }

        public int Size { get { return m_Size; }
      set { UpdateData(ID.Size, m_Size, value, ref m_Size);}
      }
        public OverlayObject.ePointStyle Style { get { return m_Style; }
      set{ UpdateData(ID.Style, m_Style, value, ref m_Style); }
      }

        public SinglePoint(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.SinglePoint;
            // default values
            m_Style = ePointStyle.Circle;
            m_ColorPoint = Color.Red;
            // The defaults are assigned to the fields directly, bypassing the UpdateData setters,
            // and hold until an Update supplies the tags.
            m_Size = 4;
        }

        public override void Update(string[] Description)
        {
            // get coordinates
            base.Update(Description);

            // common
            Property.Get(Description, ID.Color, ref m_ColorPoint);
            Property.Get(Description, ID.Size, ref m_Size);
            // Style is read straight into the enum field under the Style key.
            Property.Get(Description, ID.Style, ref m_Style);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.Color, ColorPoint);
            Property.Add(Description, ID.Size, m_Size);
            // Size and Style are passed from their fields and the colour through its getter; both
            // give the same values.
            Property.Add(Description, ID.Style, m_Style);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
        }

        public override string ToString()
        {
            // Starts with the type name rather than Name, followed by the type number and the
            // absolute X/Y of Position.
            return Type + " [" + ((int)Type).ToString()
                + "] (" + GUID
                + ") P(" + Position.Absolute.X.ToString() + "/" + Position.Absolute.Y.ToString() + ")";
        }
        #endregion
        #region "Private/Internal functions"

        //
        // ##################  tag id's  ###################
        //
        internal static class ID
        {
            /// <summary>
            /// Keys shared by Update and GetDescriptionTagList.
            /// </summary>
            public const string Style = "Style";
            public const string Color = "Color";
            public const string Size = "Size";
        }

        #endregion
    }
}
