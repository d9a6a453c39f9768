/*
 * Orthogonal-projection scale defined by two screen points A and B and a reference distance with a
 * unit. It reads and writes these values through the ScaleBase description mechanism. The point
 * and colour setters call the UpdateData overloads defined here, each of which queues a change
 * message only when the value actually differs, and then stores the new value through its ref
 * parameter.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class ScaleOrthogonal : ScaleBase
    {
        ScreenCoordinate m_A;
        ScreenCoordinate m_B;
        double m_ReferenceDistanceValue;
        string m_ReferenceDistanceUnit;
        Color m_ColorLine, m_ColorHandle;

        /// <summary>
        /// Setting a point sends its absolute and/or screen parts as change messages before the
        /// field is replaced.
        /// </summary>
        public ScreenCoordinate A { get { return m_A; } set { UpdateData(ID.A, m_A, value, ref m_A); } }
        public ScreenCoordinate B { get { return m_B; } set { UpdateData(ID.B, m_B, value, ref m_B); } }

        /// <summary>
        /// The reference value and unit are stored locally without sending any change.
        /// </summary>
        public double ReferenceDistanceValue { get { return m_ReferenceDistanceValue; } set { m_ReferenceDistanceValue = value; } }
        public string ReferenceDistanceUnit { get { return m_ReferenceDistanceUnit; } set { m_ReferenceDistanceUnit = value; } }
        public Color ColorLine { get { return m_ColorLine; } set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); } }
        public Color ColorHandle { get { return m_ColorHandle; } set { UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle); } }

        public ScaleOrthogonal(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.OrthogonalProjection;

            // Unlike the instruments, these points are created without an owner (null).
            m_A = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_B = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_ReferenceDistanceValue = 1;
            m_ReferenceDistanceUnit = "";
            m_ColorLine = Color.Blue;
            m_ColorHandle = Color.Blue;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            // Received under the tag "PhysicalDistanceValue"/"PhysicalDistanceUnit", not under the
            // property names.
            Property.Get(Description, ID.PhysicalDistanceValue, ref m_ReferenceDistanceValue);
            Property.Get(Description, ID.PhysicalDistanceUnit, ref m_ReferenceDistanceUnit);
            Property.Get(Description, ID.A, ref m_A);
            Property.Get(Description, ID.B, ref m_B);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.PhysicalDistanceValue, ReferenceDistanceValue);
            Property.Add(Description, ID.PhysicalDistanceUnit, ReferenceDistanceUnit);
            Property.Add(Description, ID.A, A, CoordType);
            Property.Add(Description, ID.B, B, CoordType);
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);
        }

        public override string ToString()
        {
            return "Orthogonal Projection";
        }

        /// <summary>
        /// Returns true and stores the new value only when it differs from the old one; otherwise
        /// nothing is sent and the field keeps its value. This string overload prefixes its message
        /// with "SCALE|".
        /// </summary>
        internal bool UpdateData(string TagID, string OldValue, string NewValue, ref string NewSetValue)
        {
            if (OldValue != NewValue)
            {
                m_Parent.CollectDataForWelmeVan("SCALE|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "=" + NewValue);
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Booleans are sent as the literal "true" or "false".
        /// </summary>
        internal bool UpdateData(string TagID, bool OldValue, bool NewValue, ref bool NewSetValue)
        {
            if (OldValue != NewValue)
            {
                string val = NewValue ? "true" : "false";
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "=" + val);
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        internal bool UpdateData(string TagID, Color OldValue, Color NewValue, ref Color NewSetValue)
        {
            if (OldValue != NewValue)
            {

                int val;
                // Packs the colour as R + 256*G + 65536*B; Color.Blue (0,0,255), for example,
                // becomes 16711680. Alpha is not included.
                val = NewValue.R + 256 * NewValue.G + 256 * 256 * NewValue.B;
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "=" + val.ToString());
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the absolute and screen parts separately, and returns true if either part
        /// changed.
        /// </summary>
        internal bool UpdateData(string TagID, ScreenCoordinate OldValue, ScreenCoordinate NewValue, ref ScreenCoordinate NewSetValue)
        {
            if (OldValue.Absolute.X != NewValue.Absolute.X || OldValue.Absolute.Y != NewValue.Absolute.Y ||
                OldValue.Screen.X != NewValue.Screen.X || OldValue.Screen.Y != NewValue.Screen.Y)
            {

                // Absolute changes are sent as "<Tag>_Absolute=X/Y".
                if (OldValue.Absolute.X != NewValue.Absolute.X || OldValue.Absolute.Y != NewValue.Absolute.Y)
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID +
                        "_Absolute=" + NewValue.Absolute.X.ToString() + "/" + NewValue.Absolute.Y.ToString());
                }
                // Screen changes go in a separate message, "<Tag>_Screen=X/Y", with its own
                // command ID, so a full change uses two IDs.
                if (OldValue.Screen.X != NewValue.Screen.X || OldValue.Screen.Y != NewValue.Screen.Y)
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID +
                        "_Screen=" + NewValue.Screen.X.ToString() + "/" + NewValue.Screen.Y.ToString());
                }
                // The new coordinate object itself is stored through the ref parameter, replacing
                // the old reference.
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        internal static class ID
        {
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
            public const string PhysicalDistanceValue = "PhysicalDistanceValue";
            public const string PhysicalDistanceUnit = "PhysicalDistanceUnit";
            public const string A = "A";
            public const string B = "B";
        }
    }

    
}
