/*
 * A polyline measuring instrument that adds only a length, read from tag "l", to the point
 * handling of MultiPointBase. Its description and coordinate overrides only defer to the base, so
 * the length is never sent, only received.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class Polyline : MultiPointBase
    {
        double m_Length;

        public double Length { get { return m_Length; } }

        public Polyline(IxveMexRemoteAPI Parent) : base(Parent) { m_Type = eType.Polyline; }

        public override void Update(string[] Description)
        {
            base.Update(Description);
            // The length is taken from the description after the base has read the points.
            Property.Get(Description, ID.l, ref m_Length);
        }

        /// <summary>
        /// Adds nothing of its own; the read-only length is not part of the outgoing description.
        /// </summary>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
        }

        public override string ToString()
        {
            return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") l=" + Length.ToString();
        }

        internal static class ID
        {
            public const string l = "l";
        }
    }
}
