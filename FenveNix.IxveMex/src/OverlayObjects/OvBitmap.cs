/*
 * Represents an overlay bitmap that adds an image filename to the base image state. The setter
 * accepts a path only if the file exists and has a BMP or JPEG extension. Update and
 * GetDescriptionTagList move the name through the description alongside the base entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace FenveNix.IxveMex.OverlayObjects
{
	public class OvBitmap : OvImageBase
	{
        internal static class ID
        {
            public const string Filename = "Filename";
        }

		public string Filename
		{
			get
			{
				return m_Filename;
			}
			set
			{
				// The existence check comes before the extension check, so a missing "x.png"
				// reports the missing file first.
				if (!File.Exists(value))
				{
					throw new Exception("File '"+value+"' does not exist!");
				}
				// The name must end in ".bmp", ".jpg" or ".jpeg", in any case.
				if (!value.ToUpper().EndsWith(".BMP") && !value.ToUpper().EndsWith(".JPG") && !value.ToUpper().EndsWith(".JPEG") )
				{
					throw new Exception("Overlay bitmap must be a BMP or JPEG file!");
				}
				// The value is reached only after both checks pass, so a rejected name leaves
				// m_Filename as it was.
				UpdateData(ID.Filename,m_Filename, value, ref m_Filename);
			}
		}
		private string m_Filename="";

        public OvBitmap(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.Bitmap;
            m_Filename = "";
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            // Writes the field directly, so a name from a description skips the setter's file and
            // extension checks.
            Property.Get(Description, ID.Filename, ref m_Filename);
        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.Filename, m_Filename);
        }
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
        }

        #region ToString override
        public override string ToString()
        {
            // The result looks like "Bitmap [n] (guid) P(x/y) name", where x and y are the
            // absolute position.
            return this.Type.ToString()+" [" + ((int)this.Type).ToString() + "] (" + GUID + ") " + "P(" + this.Position.Absolute.X + "/" + this.Position.Absolute.Y + ") " + this.Filename;
        }
        #endregion

	}
}
