/*
 * Base class for scale definitions, carrying a scale type and a flag for showing the reference
 * permanently. Subclasses extend Update and GetDescriptionTagList. GetCreateDescriptionString
 * turns the tag list into a "SCALE|" message, and CreateNew queues that message with a fresh
 * command ID through the parent remote API.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class ScaleBase : ScreenElementBase
    {
        /// <summary>
        /// Explicit values starting at 1; they are sent as numbers in the "Type" tag.
        /// </summary>
        public enum eType { OrthogonalProjection = 1, PerspectiveProjection = 2, CoordinateSystem = 3 };

        protected eType m_Type;
        bool m_ShowReferencePermanently;

        public eType Type { get { return m_Type; } }
        public bool ShowReferencePermanently { get { return m_ShowReferencePermanently; } set { m_ShowReferencePermanently = value; } }


        /// <summary>
        /// Stores the remote API in the m_Parent field inherited from ScreenElementBase, which
        /// CreateNew and subclasses use for sending.
        /// </summary>
        public ScaleBase(IxveMexRemoteAPI Parent) { m_Parent = Parent; }

        public virtual void Update(string[] Description)
        {
            Property.Get(Description, "ShowReferencePermanently", ref m_ShowReferencePermanently);
        }

        public virtual void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            // A null list is replaced with a new one, so callers may pass null and receive the
            // filled list back through the ref parameter.
            if (Description == null)
                Description = new List<KeyValuePair<string, string>>(5);

            // The type is passed to Property.Add as a double.
            Property.Add(Description, "Type", (double)Type);
            Property.Add(Description, "ShowReferencePermanently", ShowReferencePermanently);
        }

        public string GetCreateDescriptionString(Coordinate.eType CoordType)
        {
            List<KeyValuePair<string, string>> Description = new List<KeyValuePair<string, string>>(5);
            GetDescriptionTagList(CoordType, ref Description);

            // Every pair is written as "Key=Value|", so the text ends with a separator, for
            // example "SCALE|Type=...|ShowReferencePermanently=...|".
            string Text = "SCALE|";
            for (int i = 0; i < Description.Count; i++)
            {
                Text += Description[i].Key + "=" + Description[i].Value + "|";
            }

            return Text;
        }

        public void CreateNew(Coordinate.eType CoordType)
        {
            string Text = GetCreateDescriptionString(CoordType);
            // Because the description already ends in "|", the command ID is appended as one more
            // tag.
            m_Parent.CollectDataForWelmeVan(Text + "CmdID=" + m_Parent.GetNextCommandID());
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
