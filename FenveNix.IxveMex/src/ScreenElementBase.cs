/*
 * Shared base for screen elements: it holds the parent API that subclasses send text commands
 * through, plus a coordinate-change hook and a colour comparison.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenveNix.IxveMex
{
    public class ScreenElementBase
    {
        #region members
        protected IxveMexRemoteAPI m_Parent;
        #endregion

        #region constructors / destructos
        public ScreenElementBase(IxveMexRemoteAPI Parent)
        {
            m_Parent = Parent;
        }
        #endregion

        #region public methods
        public virtual void CoordinateChanged(Coordinate coord)
        {
        }
        #endregion

        #region internal methods for Color managment
        /// <summary>
        /// Compares only the four ARGB channels, so a named colour and its FromArgb twin match
        /// here.
        /// </summary>
        internal bool ColorsEqual(Color Color1, Color Color2)
        {
            if (Color1.R != Color2.R) return false;
            if (Color1.G != Color2.G) return false;
            if (Color1.B != Color2.B) return false;
            if (Color1.A != Color2.A) return false;
            return true;
        }
        #endregion
    }
}
