/*
 * Holds a perspective-projection scale: four screen points P, Q, R and S, physical reference
 * distances for the PQ and PR spans with their unit, and three line and handle colours. Update and
 * GetDescriptionTagList use the same tag names, so a scale read from a description can be written
 * back unchanged. The distance tags are named PhysicalDistance… while the properties are called
 * ReferenceDistance…. Setting a point goes through UpdateData, which sends a change command to the
 * parent only when the value differs. The distance, unit and colour setters only assign the field.
 */
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    public class ScalePerspective : ScaleBase
    {
        /// <summary>
        /// Constructed with null as the first argument, whereas the measure instruments pass
        /// themselves.
        /// </summary>
        private ScreenCoordinate m_P;
        private ScreenCoordinate m_Q;
        private ScreenCoordinate m_R;
        private ScreenCoordinate m_S;
        private double m_ReferenceDistancePQValue;
        private double m_ReferenceDistancePRValue;
        private string m_ReferenceDistanceUnit;

        private System.Drawing.Color m_ColorLinePQ;
        private System.Drawing.Color m_ColorLinePR;
        private System.Drawing.Color m_ColorHandle;

        public ScreenCoordinate P
        {
            get { return m_P; }
            set { 
                // OldValue is the current field, and the same field is passed by ref, so the
                // comparison sees the value before it is replaced.
                UpdateData(ID.P, m_P, value, ref m_P); 
            }
        }
        public ScreenCoordinate Q
        {
            get { return m_Q; }
            set { 
                UpdateData(ID.Q, m_Q, value, ref m_Q); 
            }
        }
        public ScreenCoordinate R
        {
            get { return m_R; }
            set { 
                UpdateData(ID.R, m_R, value, ref m_R); 
            }
        }
        public ScreenCoordinate S
        {
            get { return m_S; }
            set { 
                UpdateData(ID.S, m_S, value, ref m_S); 
            }
        }

        public double ReferenceDistancePQValue
        {
            get { return m_ReferenceDistancePQValue; }
            // Plain assignment: no change command is sent. The value only leaves through
            // GetDescriptionTagList.
            set { m_ReferenceDistancePQValue = value; 
            }
        }
        public double ReferenceDistancePRValue
        {
            get { return m_ReferenceDistancePRValue; }
            set { m_ReferenceDistancePRValue = value; 
            }
        }
        public string ReferenceDistanceUnit
        {
            get { return m_ReferenceDistanceUnit; }
            set { m_ReferenceDistanceUnit = value; 
            }
        }

        /// <summary>
        /// Tag names for colours and points. The distance and unit tags are written as literals in
        /// Update and GetDescriptionTagList.
        /// </summary>
        internal static class ID
        {
            public const string ColorLinePQ = "ColorLinePQ";
            public const string ColorLinePR = "ColorLinePR";
            public const string ColorHandle = "ColorHandle";

            public const string P = "P";
            public const string Q = "Q";
            public const string R = "R";
            public const string S = "S";
        }

        public System.Drawing.Color ColorLinePQ
        {
            get { return m_ColorLinePQ; }
            set
            {
                m_ColorLinePQ = value;
            }
        }
        public System.Drawing.Color ColorLinePR
        {
            get { return m_ColorLinePR; }
            set
            {
                m_ColorLinePR = value;
            }
        }
        public System.Drawing.Color ColorHandle
        {
            get { return m_ColorHandle; }
            set
            {
                m_ColorHandle = value;
            }
        }
        public ScalePerspective(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            // Scale.Update compares this Type to decide whether to keep this object or build a new
            // one.
            m_Type = ScaleBase.eType.PerspectiveProjection;
            m_P = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_Q = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_R = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_S = new ScreenCoordinate(null, 0, 0, 0, 0);
            m_ReferenceDistancePQValue = 1.0;
            m_ReferenceDistancePRValue = 1.0;
            m_ReferenceDistanceUnit = "";

            m_ColorLinePQ = System.Drawing.Color.Black;
            m_ColorLinePR = System.Drawing.Color.Black;
            m_ColorHandle = System.Drawing.Color.Black;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);
            // The stored tag names differ from the property names: PhysicalDistancePQValue feeds
            // ReferenceDistancePQValue.
            Property.Get(Description, "PhysicalDistancePQValue", ref m_ReferenceDistancePQValue);
            Property.Get(Description, "PhysicalDistancePRValue", ref m_ReferenceDistancePRValue);
            Property.Get(Description, "PhysicalDistanceUnit", ref m_ReferenceDistanceUnit);
            Property.Get(Description, "P", ref m_P);
            Property.Get(Description, "Q", ref m_Q);
            Property.Get(Description, "R", ref m_R);
            Property.Get(Description, "S", ref m_S);
            Property.Get(Description, "ColorLinePQ", ref m_ColorLinePQ);
            Property.Get(Description, "ColorLinePR", ref m_ColorLinePR);
            Property.Get(Description, "ColorHandle", ref m_ColorHandle);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            // Written under the same PhysicalDistance tags that Update reads, so the names must
            // change together.
            Property.Add(Description, "PhysicalDistancePQValue", ReferenceDistancePQValue);
            Property.Add(Description, "PhysicalDistancePRValue", ReferenceDistancePRValue);
            Property.Add(Description, "PhysicalDistanceUnit", ReferenceDistanceUnit);
            Property.Add(Description, "P", P, CoordType);
            Property.Add(Description, "Q", Q, CoordType);
            Property.Add(Description, "R", R, CoordType);
            Property.Add(Description, "S", S, CoordType);
            Property.Add(Description, "ColorLinePQ", ColorLinePQ);
            Property.Add(Description, "ColorLinePR", ColorLinePR);
            Property.Add(Description, "ColorHandle", ColorHandle);
        }

        public override string ToString()
        {
            return "Perspektive Projection";
        }

        /// <summary>
        /// Sends MEASUREINSTRUMENT|Mode=change|CmdID=n|Tag=value to the parent and stores the new
        /// value only when it differs from the old one. Returns whether anything was sent.
        /// </summary>
        internal bool UpdateData(string TagID, string OldValue, string NewValue, ref string NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // GetNextCommandID is called only inside the changed branch, so a set to an equal
                // value consumes no ID.
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "=" + NewValue);
                NewSetValue = NewValue;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern for booleans, which are written as the words true or false.
        /// </summary>
        internal bool UpdateData(string TagID, bool OldValue, bool NewValue, ref bool NewSetValue)
        {
            if (OldValue != NewValue)
            {
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "=" + (NewValue ? "true" : "false"));
                NewSetValue = NewValue;
                return true;
            }
            else
            {
                return false;
            }
        }

        internal bool UpdateData(string TagID, System.Drawing.Color OldValue, System.Drawing.Color NewValue, ref System.Drawing.Color NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // Packs the colour as R + 256·G + 65536·B, without alpha. For example, R=255, G=0,
                // B=0 gives 255, and R=0, G=0, B=255 gives 16711680.
                int ColorRGB = (int)NewValue.R + 256 * (int)NewValue.G + 65536 * (int)NewValue.B;
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "=" + ColorRGB.ToString());
                NewSetValue = NewValue;
                return true;
            }
            else
            {
                return false;
            }
        }

        internal bool UpdateData(string TagID, ScreenCoordinate OldValue, ScreenCoordinate NewValue, ref ScreenCoordinate NewSetValue)
        {
            // The outer test covers both coordinate pairs. The inner tests then send one command
            // per pair that changed, each with its own command ID. For example, a moved absolute
            // position alone sends only P_Absolute=X/Y.
            if ((OldValue.Absolute.X != NewValue.Absolute.X) || (OldValue.Absolute.Y != NewValue.Absolute.Y) || (OldValue.Screen.X != NewValue.Screen.X) || (OldValue.Screen.Y != NewValue.Screen.Y))
            {
                if ((OldValue.Absolute.X != NewValue.Absolute.X) || (OldValue.Absolute.Y != NewValue.Absolute.Y))
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "_Absolute=" + NewValue.Absolute.X.ToString() + "/" + NewValue.Absolute.Y.ToString());
                }
                if ((OldValue.Screen.X != NewValue.Screen.X) || (OldValue.Screen.Y != NewValue.Screen.Y))
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + TagID + "_Screen=" + NewValue.Screen.X.ToString() + "/" + NewValue.Screen.Y.ToString());
                }
                // The whole coordinate is replaced by the new instance, even if only one pair
                // differed.
                NewSetValue = NewValue;
                return true;
            }
            else
            {
                // No pair differed, so the field keeps its current instance and nothing is sent.
                return false;
            }
        }

    }
}
