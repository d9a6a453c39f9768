/*
 * Adds a transparent colour, Magenta by default, to point-based overlay objects. The colour
 * travels the same three paths as other properties: the setter through UpdateData, Update reading
 * the TransparentColor tag after the base fields, and GetDescriptionTagList appending it after the
 * base tags.
 */
using System.Collections.Generic;

namespace FenveNix.IxveMex.OverlayObjects
{
    public abstract class OvImageBase : OvPointBase
    {   
        private System.Drawing.Color m_TransparentColor = System.Drawing.Color.Magenta;

        /// <summary>
        /// A derived class that declares its own nested ID, as OvText does, hides this one inside
        /// its own body.
        /// </summary>
        internal static class ID
        {
            public const string TransparentColor = "TransparentColor";
        }

        public System.Drawing.Color TransparentColor 
        { 
            get 
            { 
                return m_TransparentColor; 
            }
            set
            {
                UpdateData( ID.TransparentColor, m_TransparentColor, value, ref m_TransparentColor );
            }
        }

        public OvImageBase( IxveMexRemoteAPI Parent ) : base( Parent )
        {
            // None here; concrete subclasses such as OvText replace it in their own constructors.
            m_Type = eType.None;
            m_TransparentColor = System.Drawing.Color.Magenta;
        }
        public override void Update( string[] Description )
        {
            base.Update( Description );
            Property.Get( Description, ID.TransparentColor, ref m_TransparentColor );
        }

        public override void GetDescriptionTagList( Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description )
        {
            base.GetDescriptionTagList( CoordType, ref Description );
            Property.Add( Description, ID.TransparentColor, m_TransparentColor );
        }

        public override void CoordinateChanged( Coordinate coord )
        {
            base.CoordinateChanged( coord );
            return;
        }

        public override string ToString()
        {
            return "";
        }
    }
}
