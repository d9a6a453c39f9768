/*
 * Represents a text overlay: a caption plus font name, colour, size, italic and bold, on top of
 * the image base. Each setter hands its tag name, old value and new value to UpdateData. Update
 * reads the base fields first and then these six tags. GetDescriptionTagList writes the tags after
 * the base tags, in the same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace FenveNix.IxveMex.OverlayObjects
{
    public class OvText : OvImageBase
    {
        /// <summary>
        /// Tag names for the six text properties. This class hides OvImageBase.ID, so inside
        /// OvText, ID.TransparentColor does not resolve without qualifying the base class.
        /// </summary>
        internal static class ID
        {
            public const string Caption     = "Caption";
            public const string FontName    = "FontName";
            public const string FontColor   = "FontColor";
            public const string FontSize    = "FontSize";
            public const string FontItalic  = "FontItalic";
            public const string FontBold    = "FontBold";
        }

        private string m_Caption               = "";
        private string m_FontName              = "Arial";
        private Color m_FontColor              = Color.Blue;
        private int m_FontSize                 = 16;
        private bool m_FontItalic              = false;
        private bool m_FontBold                = false;

        public string Caption 
        {
            get
            {
                return m_Caption;
            }
            set
            {
                UpdateData( ID.Caption, m_Caption, value, ref m_Caption );
            }
        }
        public string FontName
        {
            get
            {
                return m_FontName;
            }
            set
            {
                UpdateData( ID.FontName, m_FontName, value, ref m_FontName );
            }
        }
        public Color FontColor
        {
            get
            {
                return m_FontColor;
            }
            set
            {
                UpdateData( ID.FontColor, m_FontColor, value, ref m_FontColor );
            }
        }

        public int FontSize
        {
            get
            {
                return m_FontSize;
            }
            set
            {
                UpdateData( ID.FontSize, m_FontSize, value, ref m_FontSize );
            }
        }
        public bool FontItalic
        {
            get
            {
                return m_FontItalic;
            }
            set
            {
                UpdateData( ID.FontItalic, m_FontItalic, value, ref m_FontItalic );
            }
        }
        public bool FontBold
        {
            get
            {
                return m_FontBold;
            }
            set
            {
                UpdateData( ID.FontBold, m_FontBold, value, ref m_FontBold );
            }
        }

        /// <summary>
        /// The field initializers already hold these defaults; they are set again here after the
        /// base constructor runs. The type becomes Text, replacing the None that OvImageBase set.
        /// </summary>
        public OvText( IxveMexRemoteAPI Parent ) : base( Parent )
        {
            m_Type = eType.Text;

            m_FontName              = "Arial";
            m_FontColor             = Color.Blue;
            m_FontSize              = 16;
            m_FontItalic            = false;
            m_FontBold              = false;
        }

        public override void Update( string[] Description )
        {
            // Base fields, including the transparent colour, are read before the text tags.
            base.Update( Description );

            Property.Get( Description, ID.Caption, ref m_Caption );

            Property.Get( Description, ID.FontName, ref m_FontName );
            Property.Get( Description, ID.FontColor, ref m_FontColor );
            Property.Get( Description, ID.FontSize, ref m_FontSize );
            Property.Get( Description, ID.FontItalic, ref m_FontItalic );
            Property.Get( Description, ID.FontBold, ref m_FontBold );
        }

        public override void GetDescriptionTagList( Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description )
        {
            // Base tags come first, so the text tags always follow the position and colour entries
            // in the list.
            base.GetDescriptionTagList( CoordType, ref Description );

            Property.Add( Description, ID.Caption, m_Caption );

            Property.Add( Description, ID.FontName, m_FontName );
            Property.Add( Description, ID.FontColor, m_FontColor );
            Property.Add( Description, ID.FontSize, m_FontSize );
            Property.Add( Description, ID.FontItalic, m_FontItalic );
            Property.Add( Description, ID.FontBold, m_FontBold );
        }

        public override void CoordinateChanged( Coordinate coord )
        {
            base.CoordinateChanged( coord );
            return;
        }

        /// <summary>
        /// Builds a one-line summary: type name, its numeric value in brackets, the GUID in
        /// parentheses, the absolute position and the caption. For example, at X=10, Y=20 with
        /// caption Hi it ends in P(10/20) Hi.
        /// </summary>
        public override string ToString()
        {
            return Type + " [" + ((int)Type).ToString() + "] (" + GUID + ") P(" + Position.Absolute.X + "/" + Position.Absolute.Y + ") " + Caption;
        }
   }
}
