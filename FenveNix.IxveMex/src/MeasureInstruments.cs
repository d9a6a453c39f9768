/*
 * Keeps local copies of measuring-instrument properties and turns changes into pipe-separated
 * MEASUREINSTRUMENT command strings that are passed to the parent object, each tagged with a fresh
 * command ID. Most setters go through an UpdateData overload, which builds a Mode=change command
 * and stores the new value only when it differs from the old one. Update(string[]) fills the
 * fields from a tag list without going through the setters. GetDescriptionTagList collects
 * tag/value pairs that GetCreateDescriptionString and CreateNew turn into a Mode=add command, and
 * Delete sends Mode=remove. Each subclass extends Update, GetDescriptionTagList and
 * CoordinateChanged by calling the base version first and then handling its own tags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex
{
    //
    // Base classes for access to data for IxveMex.exe 
    //
    // ==========  Simple Instruments ==========

    public class MeasureInstrument : ScreenElementBase
    {
        /// <summary>
        /// Tag names shared by every instrument, used both when reading descriptions and in change
        /// commands. Each subclass declares its own ID class with new, which hides this one inside
        /// the subclass, so it lists only the tags added at that level while the inherited methods
        /// keep using these.
        /// </summary>
        internal static class ID
        {
            public const string GUID = "GUID";
            public const string Name = "Name";
            public const string ExtID = "ExtID";
            public const string Enabled = "Enabled";
            public const string StatisticData = "StatisticData";
            public const string ColorInfoText = "ColorInfoText";
            public const string ColorInfoBorder = "ColorInfoBorder";
            public const string ColorInfoBackground = "ColorInfoBackground";
            public const string InfoLabel = "InfoLabel";
        }
        /// <summary>
        /// The numeric codes are explicit, not contiguous and not in declaration order. The int
        /// value, not the name, is what GetDescriptionTagList writes under "Type" and what the
        /// subclass ToString methods print, so renumbering a member changes the value that is sent.
        /// </summary>
        public enum eType
        {
            TriangularRuler = 1,    
            CoordinateSystem = 2,
            DoubleCrossHair = 3,    
            CircleThreePoints = 6,
            CircleThreePointsDistToPoint = 20,
            CircleCenterRadius = 5,
            CircleCenterRadiusDistToPoint = 19,
            SectionCenterRadius = 21,
            SectionThreePoints = 22,  
            Ellipse = 7,   
            EllipseDistToPoint = 23,   
            Polygon = 8,
            PolygonDistToPoint = 24,
            Polyline = 9,
            PolylineDistToPoint = 25,
            AngleAtCircle = 18,
            ThreeCircleCenterOffset = 17,
            SingleLine = 11, 
            Angle = 12, 
            TwoLines = 13,
            DistPointToLine = 14,
        }

        /// <summary>
        /// Protected so that each subclass constructor can overwrite it after the base constructor
        /// has run, and the last assignment in the chain wins. For example, SectionByCenter ends as
        /// SectionCenterRadius even though CircleByCenter set CircleCenterRadius first.
        /// </summary>
        protected eType m_Type = eType.TriangularRuler;
        /// <summary>
        /// Has no setter; only Update fills it, from the GUID tag, and it identifies the instrument
        /// in every change and remove command.
        /// </summary>
        private string m_GUID;
        private string m_Name;
        private string m_ExtID = "";
        private bool m_Enabled;
        private bool m_StatisticData;
        private ScreenCoordinate m_InfoLabel;
        /// <summary>
        /// A plain flag with no command attached. Update sets it to true after reading a
        /// description.
        /// </summary>
        private bool m_Updated = false;
        private Color m_ColorInfoText;
        private Color m_ColorInfoBackground;
        private Color m_ColorInfoBorder;

        public eType Type { get { return m_Type; } }

        public string GUID { get { return m_GUID; } }
        /// <summary> Set to change </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                // A change command is sent only when the value differs, so assigning the same
                // string again sends nothing and leaves the field as it is.
                UpdateData(ID.Name, m_Name, value, ref m_Name);
            }
        }
        /// <summary> Set to change </summary>
        public string ExtID
        {
            get
            {
                return m_ExtID;
            }
            set
            {
                UpdateData(ID.ExtID, m_ExtID, value, ref m_ExtID);
            }        
        }
        /// <summary> Set to change </summary>
        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                // The bool overload writes the value as the literal text true or false.
                UpdateData(ID.Enabled, m_Enabled, value, ref m_Enabled);
            }
        }
        /// <summary> Set to change </summary>
        public bool StatisticData
        {
            get
            {
                return m_StatisticData;
            }
            set
            {
                UpdateData(ID.StatisticData, m_StatisticData, value, ref m_StatisticData);
            }
        }
        /// <summary> Set to change </summary>
        public ScreenCoordinate InfoLabel
        {
            get
            {
                return m_InfoLabel;
            }
            set
            {
                // Goes through the ScreenCoordinate overload, which compares the Absolute and
                // Screen parts separately and may send one command for each part.
                UpdateData(ID.InfoLabel, m_InfoLabel, value, ref m_InfoLabel);
            }
        }
        /// <summary> Set by Source when data has been updated since last call </summary>
        public bool Updated
        {
            get
            {
                return m_Updated;
            }
            set
            {
                // Unlike the other setters, this one writes the field directly and sends nothing.
                m_Updated = value;
            }
        }
        /// <summary> Set to change </summary>
        public Color ColorInfoText
        {
            get
            {
                return m_ColorInfoText;
            }
            set
            {
                // Colors are sent as a single integer built from R, G and B; see the Color
                // overload of UpdateData.
                UpdateData(ID.ColorInfoText, m_ColorInfoText, value, ref m_ColorInfoText);
            }
        }
        /// <summary> Set to change </summary>
        public Color ColorInfoBackground
        {
            get
            {
                return m_ColorInfoBackground;
            }
            set
            {
                UpdateData(ID.ColorInfoBackground, m_ColorInfoBackground, value, ref m_ColorInfoBackground);
            }
        }
        /// <summary> Set to change </summary>
        public Color ColorInfoBorder
        {
            get
            {
                return m_ColorInfoBorder;
            }
            set
            {
                UpdateData(ID.ColorInfoBorder, m_ColorInfoBorder, value, ref m_ColorInfoBorder);
            }
        }

        public MeasureInstrument(IxveMexRemoteAPI Parent)
        {
            // Must come first, because every setter called below goes through UpdateData, which
            // uses m_Parent to get a command ID and to pass the command on.
            m_Parent = Parent;
            // Goes through the setter. m_Name starts as null, which differs from "", so a change
            // command is sent here. m_ExtID already holds "", so the ExtID assignment below sends
            // nothing.
            Name = "";
            // Assigned to the field directly because GUID has no setter.
            m_GUID = "";
            ExtID = "";
            // Assigned to the field rather than through InfoLabel, because the ScreenCoordinate
            // overload of UpdateData reads members of the old value, and m_InfoLabel is still null
            // at this point.
            m_InfoLabel = new ScreenCoordinate(this,0,0,0,0);
            // Each color differs from the field's default Color.Empty, so each of these three
            // assignments sends a change command carrying the encoded color.
            ColorInfoBackground = Color.LightGray;
            ColorInfoBorder = Color.Black;
            ColorInfoText = Color.Black;
            Updated = false;
        }

        public virtual void Update(string[] Description)
        {
            // Reads straight into the fields and bypasses the setters, so refreshing from a
            // description never sends change commands back. Subclass overrides call this method
            // first and then read their own tags.
            Property.Get(Description, ID.GUID, ref m_GUID);
            Property.Get(Description, ID.Name, ref m_Name);
            Property.Get(Description, ID.ExtID, ref m_ExtID);
            Property.Get(Description, ID.Enabled, ref m_Enabled);
            Property.Get(Description, ID.StatisticData, ref m_StatisticData);

            Property.Get(Description, ID.ColorInfoText, ref m_ColorInfoText);
            Property.Get(Description, ID.ColorInfoBorder, ref m_ColorInfoBorder);
            Property.Get(Description, ID.ColorInfoBackground, ref m_ColorInfoBackground);

            Property.Get(Description, ID.InfoLabel, ref m_InfoLabel);
            
            // Set once all base tags have been read. Derived overrides read their own tags after
            // base.Update has returned.
            Updated = true;
        }

        /// <summary> Returns Tag/Value pair-list of this instrument. Description can be null </summary>
        public virtual void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            // A null list is created here and, because the parameter is ref, handed back to the
            // caller. A supplied list is appended to, which is why subclasses call the base
            // version first and add their own tags after these.
            if (Description == null) Description = new List<KeyValuePair<string, string>>(5);
            // Name and ExtID are left out when they are empty, and StatisticData is added only
            // when it is true. Type, Enabled, the three info colors and InfoLabel are always
            // added.
            if (Name.Length > 0) Property.Add(Description, ID.Name, Name);
            if (ExtID.Length > 0) Property.Add(Description, ID.ExtID, ExtID);
            // The "Type" tag has no ID constant and carries the enum's numeric value, for example
            // 2 for CoordinateSystem.
            Property.Add(Description, "Type", (int)Type);
            Property.Add(Description, ID.Enabled, Enabled);
            if (StatisticData) Property.Add(Description, ID.StatisticData, StatisticData);
            Property.Add(Description, ID.ColorInfoText, ColorInfoText);
            Property.Add(Description, ID.ColorInfoBorder, ColorInfoBorder);
            Property.Add(Description, ID.ColorInfoBackground, ColorInfoBackground);
            // CoordType is passed through unchanged to Property.Add here and for every coordinate
            // tag that subclasses add.
            Property.Add(Description, ID.InfoLabel, InfoLabel, CoordType);
        }

        /// <summary> Returns a tag list to create a new anchor. CoordType refers to the desired 
        /// coordinate system of the left top anchor </summary>
        public string GetCreateDescriptionString(Coordinate.eType CoordType)
        {
            List<KeyValuePair<string, string>> TagList = new List<KeyValuePair<string, string>>(5);
            GetDescriptionTagList(CoordType, ref TagList);

            // Each pair is appended as Key=Value followed by a pipe, so the result always ends in
            // | and CreateNew can append one more tag without adding a separator. For example, the
            // pairs (Name, A) and (Type, 2) give "MEASUREINSTRUMENT|Mode=add|Name=A|Type=2|".
            string ReturnString = "MEASUREINSTRUMENT|Mode=add|";
            for (int i = 0; i < TagList.Count; i++)
            {
                ReturnString += TagList[i].Key + "=" + TagList[i].Value + "|";
            }
            return ReturnString;
        }

        /// <summary> Creates a new instrument as defined by the properties </summary>
        public void CreateNew(Coordinate.eType CoordType)
        {
            // Takes the next command ID from the parent and appends it as the final CmdID tag.
            // Nothing here reads a reply, so GUID and the other local fields stay unchanged.
            string CommandID = m_Parent.GetNextCommandID().ToString();
            m_Parent.CollectDataForWelmeVan(GetCreateDescriptionString(CoordType) + "CmdID=" + CommandID); // ...don't wait
        }

        public override string ToString()
        {
            // For example, Name "Ruler", GUID "g1" and ExtID "" give "Ruler(g1)"; with ExtID "x"
            // the result is "Ruler(g1)[x]".
            return Name + "(" + GUID + ")" + (ExtID.Length > 0 ? "[" + ExtID + "]" : "");
        }

        public void Delete()
        {
            // Uses WriteDataForWelmeVan, whereas every other command in this file goes through
            // CollectDataForWelmeVan. The local object and its fields are left as they are.
            m_Parent.WriteDataForWelmeVan("MEASUREINSTRUMENT|Mode=remove|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID);// don't wait.
        }

        /// <summary> Set NewSetValue only when sucessful </summary>
        internal bool UpdateData(string TagID, string OldValue, string NewValue, ref string NewSetValue)
        {
            // Every UpdateData overload follows this pattern. It compares the values, builds a
            // change command with a new CmdID, the GUID and Tag=Value, passes it to the parent,
            // stores the value through the ref parameter and returns true. When the values are
            // equal it returns false and leaves the field untouched. Each command sent uses up one
            // command ID.
            if (OldValue != NewValue)
            {
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + TagID + "=" + NewValue);
                NewSetValue = NewValue; //set when sucessful.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary> Set NewSetValue only when sucessful </summary>
        internal bool UpdateData(string TagID, bool OldValue, bool NewValue, ref bool NewSetValue)
        {
            if (OldValue != NewValue)
            {
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + TagID + "=" + (NewValue ? "true" : "false"));
                NewSetValue = NewValue; //set when sucessful.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary> Set NewSetValue only when sucessful </summary>
        internal bool UpdateData(string TagID, Color OldValue, Color NewValue, ref Color NewSetValue)
        {
            // System.Drawing.Color equality also compares whether a color is a named color. So
            // Color.Black and an unnamed color with the same ARGB value count as different, and a
            // command is sent.
            if (OldValue != NewValue)
            {
                // Packs the color as R + 256*G + 65536*B, dropping alpha. For example,
                // Color.LightGray (211,211,211) gives 211 + 54016 + 13828096 = 13882323, pure red
                // gives 255 and pure blue gives 16711680.
                int i = (NewValue.R + 256 * NewValue.G + 256 * 256 * NewValue.B);
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + TagID + "=" + i.ToString());
                NewSetValue = NewValue; //set when sucessful.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary> Set NewSetValue only when sucessful </summary>
        internal bool UpdateData(string TagID, ScreenCoordinate OldValue, ScreenCoordinate NewValue, ref ScreenCoordinate NewSetValue)
        {
            // Both objects are dereferenced, so neither may be null. The outer test decides
            // whether anything changed at all, and the inner tests then send separate commands for
            // the Absolute and Screen pairs, so a single assignment can use up two command IDs.
            if ((OldValue.Absolute.X != NewValue.Absolute.X) ||
                (OldValue.Absolute.Y != NewValue.Absolute.Y) ||
                (OldValue.Screen.X != NewValue.Screen.X) ||
                (OldValue.Screen.Y != NewValue.Screen.Y))
            {
                if ((OldValue.Absolute.X != NewValue.Absolute.X) ||
                    (OldValue.Absolute.Y != NewValue.Absolute.Y))
                {
                    // Sent as Tag_Absolute=X/Y, for example InfoLabel_Absolute=10/20 for X 10 and
                    // Y 20.
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + TagID + "_Absolute=" + NewValue.Absolute.X.ToString() + "/" + NewValue.Absolute.Y.ToString());
                }

                if ((OldValue.Screen.X != NewValue.Screen.X) ||
                    (OldValue.Screen.Y != NewValue.Screen.Y))
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + TagID + "_Screen=" + NewValue.Screen.X.ToString() + "/" + NewValue.Screen.Y.ToString());

                }

                // The ref target is set to the new object reference rather than copied member by
                // member.
                NewSetValue = NewValue; //set when sucessful.
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary> Set NewSetValue only when sucessful </summary>
        internal bool UpdateData(string TagID, Coordinate OldValue, Coordinate NewValue, ref Coordinate NewSetValue)
        {
            // The tag suffix is chosen from the new coordinate's Type, and a null OldValue always
            // counts as a change. Unlike the other overloads, a Screen or Absolute value is stored
            // and returns true even when nothing was sent. Any other Type returns false and leaves
            // NewSetValue as it was.
            if (NewValue.Type == Coordinate.eType.Screen)
            {
                if ((OldValue == null) ||
                    (OldValue.X != NewValue.X) ||
                    (OldValue.Y != NewValue.Y)
                    )
                {
                    // For example, a Screen coordinate with X 5 and Y 7 under the tag Center sends
                    // Center_Screen=5/7.
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + TagID + "_Screen=" + NewValue.X.ToString() + "/" + NewValue.Y.ToString());
                }
                NewSetValue = NewValue; //set when sucessful.
                return true;
            }
            else if (NewValue.Type == Coordinate.eType.Absolute)
            {
                if ((OldValue == null) ||
                    (OldValue.X != NewValue.X) ||
                    (OldValue.Y != NewValue.Y)
                    )
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + TagID + "_Absolute=" + NewValue.X.ToString() + "/" + NewValue.Y.ToString());

                }
                NewSetValue = NewValue; //set when sucessful.
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Returns whether coord matches either part of the given ScreenCoordinate, as judged by
        /// Coordinate.Equals. Subclass CoordinateChanged overrides call it once for each coordinate
        /// property they own.
        /// </summary>
        internal bool UpdateCoordinate(ScreenCoordinate screencoordinate, string TagID, ref Coordinate coord)
        {
            if (screencoordinate.Screen.Equals(coord) ||
                screencoordinate.Absolute.Equals(coord))
            {
                // The old value passed in is null, so a command is always sent on a match. coord
                // is both the new value and the ref target, so it ends up unchanged.
                UpdateData(TagID, null, coord, ref coord);
                return true;
            }
            return false;
        }
    }




    /// <summary>
    /// Adds an origin, two angles, two distances and four colors. Only the colors send commands
    /// from their setters; the Origin and Angle setters change local state only.
    /// </summary>
    public class CoordinateSystem : MeasureInstrument
    {
        /// <summary>
        /// Holds only the tags this class adds; the inherited tags are still read and written by
        /// the base methods.
        /// </summary>
        internal static new class ID
        {
            public const string Origin = "Origin";
            public const string ColorLine = "ColorLine";
            public const string ColorHandleOrigin = "ColorHandleOrigin";
            public const string ColorHandleX1 = "ColorHandleX1";
            public const string ColorHandleX2 = "ColorHandleX2";
            public const string a1 = "a1";
            public const string a2 = "a2";
            public const string x1 = "x1";
            public const string x2 = "x2";
        }

        private ScreenCoordinate m_Origin;
        /// <summary>
        /// Two-element arrays indexed 0 and 1 for the a1/a2 and x1/x2 tags. Update and
        /// GetDescriptionTagList index both elements, so any array assigned through Angle needs at
        /// least two entries.
        /// </summary>
        private double[] m_Angle;
        private double[] m_Distance;
        private Color m_ColorLine;
        private Color m_ColorHandleOrigin;
        private Color m_ColorHandleX1;
        private Color m_ColorHandleX2;

        public ScreenCoordinate Origin
        {
            get
            {
                return m_Origin;
            }
            set
            {
                // Stores the object without sending a command, unlike the color setters.
                m_Origin = value;
            }
        }
        public double[] Angle
        {
            get
            {
                return m_Angle;
            }
            set
            {
                m_Angle = value;
            }
        }
        public double[] Distance
        {
            get
            {
                // Read-only: filled only by Update from the x1 and x2 tags, and not written back
                // into the description.
                return m_Distance;
            }
            // Format: use string.Format("{0:F" + NrDigits + "}", Distance) to convert to string respecting special cases. 
        }
        /// <summary> Set to change </summary>
        public Color ColorLine
        {
            get
            {
                return m_ColorLine;
            }
            set
            {
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine);
            }
        }
        /// <summary> Set to change </summary>
        public Color ColorHandleOrigin
        {
            get
            {
                return m_ColorHandleOrigin;
            }
            set
            {
                UpdateData(ID.ColorHandleOrigin, m_ColorHandleOrigin, value, ref m_ColorHandleOrigin);
            }
        }
        /// <summary> Set to change </summary>
        public Color ColorHandleX1
        {
            get
            {
                return m_ColorHandleX1;
            }
            set
            {
                UpdateData(ID.ColorHandleX1, m_ColorHandleX1, value, ref m_ColorHandleX1);
            }
        }
        /// <summary> Set to change </summary>
        public Color ColorHandleX2
        {
            get
            {
                return m_ColorHandleX2;
            }
            set
            {
                UpdateData(ID.ColorHandleX2, m_ColorHandleX2, value, ref m_ColorHandleX2);
            }
        }

        public CoordinateSystem(IxveMexRemoteAPI Parent) : base(Parent)
        {
            // Overwrites the base default after the base constructor has run. The colors below are
            // assigned to fields rather than through setters, so they send nothing, while the base
            // constructor's setter calls have already sent their commands.
            m_Type = eType.CoordinateSystem;
            m_Origin = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Angle = new double[2];
            m_Angle[0] = 0;
            m_Angle[1] = 0;
            m_Distance = new double[2];
            m_Distance[0] = 0;
            m_Distance[1] = 0;
            m_ColorLine = Color.Black;
            m_ColorHandleOrigin = Color.Blue;
            m_ColorHandleX1 = Color.LightGreen; ;
            m_ColorHandleX2 = Color.DarkGreen;
        }
        /// <summary> Update content from a property string list </summary>
        public override void Update(string[] Description)
        {
            // Reads the base tags first, then the origin, the four colors, angles a1/a2 and
            // distances x1/x2.
            base.Update(Description);

            Property.Get(Description, ID.Origin, ref m_Origin);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandleOrigin, ref m_ColorHandleOrigin);
            Property.Get(Description, ID.ColorHandleX1, ref m_ColorHandleX1);
            Property.Get(Description, ID.ColorHandleX2, ref m_ColorHandleX2);

            Property.Get(Description, ID.a1, ref m_Angle[0]);
            Property.Get(Description, ID.a2, ref m_Angle[1]);

            Property.Get(Description, ID.x1, ref m_Distance[0]);
            Property.Get(Description, ID.x2, ref m_Distance[1]);

        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            // Appends Origin, the four colors and angles a1 and a2. Distances x1 and x2 are not
            // part of the description.
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.Origin, Origin, CoordType);

            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandleOrigin, ColorHandleOrigin);
            Property.Add(Description, ID.ColorHandleX1, ColorHandleX1);
            Property.Add(Description, ID.ColorHandleX2, ColorHandleX2);

            Property.Add(Description, ID.a1, Angle[0]);
            Property.Add(Description, ID.a2, Angle[1]);
        }
      

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            // Runs after the base handler and sends the Origin tag if coord matches the origin's
            // Screen or Absolute part.
            UpdateCoordinate(Origin, ID.Origin, ref coord);
        }

        public override string ToString()
        {
            // For example, Name "CS", GUID "g1" and distances 3 and 4 give "CS[2] (g1) s1=3 s2=4".
            return Name + "[" + (int)Type + "] (" + GUID + ") s1=" + Distance[0].ToString() + " s2=" + Distance[1].ToString();
        }


    }





    /// <summary>
    /// A circle given by its center and one point on it. Radius, circumference and area are only
    /// read from the r, U and A tags and are never sent.
    /// </summary>
    public class CircleByCenter : MeasureInstrument
    {
        internal static new class ID
        {
            public const string Center = "Center";
            public const string PointOnCircle = "PointOnCircle";
            public const string r = "r";
            public const string U = "U";
            public const string A = "A";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }

        private ScreenCoordinate m_Center;
        private ScreenCoordinate m_PointOnCircle;
        private Color m_ColorLine;
        private Color m_ColorHandle;
        private double m_Radius;
        private double m_Circumfence;
        private double m_Area;

        public ScreenCoordinate Center
        {
            get
            {
                return m_Center;
            }
            set
            {
                // The Center and PointOnCircle setters store the object locally without sending a
                // command.
                m_Center = value;
            }
        }
        public ScreenCoordinate PointOnCircle
        {
            get
            {
                return m_PointOnCircle;
            }
            set
            {
                m_PointOnCircle = value;
            }
        }

        /// <summary> Set to change </summary>
        public Color ColorLine
        {
            get
            {
                return m_ColorLine;
            }
            set
            {
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine);
            }
        }
        /// <summary> Set to change </summary>
        public Color ColorHandle
        {
            get
            {
                return m_ColorHandle;
            }
            set
            {
                UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle);
            }
        }
        public double Radius
        {
            get
            {
                return m_Radius;
            }
        }
        public double Circumfence
        {
            get
            {
                return m_Circumfence;
            }
        }
        public double Area
        {
            get
            {
                return m_Area;
            }
        }

        public CircleByCenter(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            // Derived circle classes overwrite this in their own constructors.
            m_Type = eType.CircleCenterRadius;
            m_Center = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_PointOnCircle = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Radius = 0;
            m_Circumfence = 0;
            m_Area = 0;
            // Assigned to the fields directly, so construction sends no commands for these colors.
            m_ColorLine = Color.Red;
            m_ColorHandle = Color.Blue;
        }
        /// <summary> Update content from a property string list </summary>
        public override void Update(string[] Description)
        {
            base.Update(Description);

            Property.Get(Description, ID.Center, ref m_Center);
            Property.Get(Description, ID.PointOnCircle, ref m_PointOnCircle);

            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);

            // r, U and A fill the read-only results; GetDescriptionTagList below does not write
            // them.
            Property.Get(Description, ID.r, ref m_Radius);
            Property.Get(Description, ID.U, ref m_Circumfence);
            Property.Get(Description, ID.A, ref m_Area);
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            // Only the two points and two colors are added here; derived circles append their own
            // tags after these.
            Property.Add(Description, ID.Center, Center, CoordType);
            Property.Add(Description, ID.PointOnCircle, PointOnCircle, CoordType);
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);

        }
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            // Both points are checked, so a coord matching either one sends that point's tag.
            UpdateCoordinate(Center, ID.Center, ref coord);
            UpdateCoordinate(PointOnCircle, ID.PointOnCircle, ref coord);
        }

        public override string ToString()
        {
            return Name + "[" + (int)Type + "] (" + GUID + ") r=" + Radius.ToString() + " U=" + Circumfence.ToString() + " A=" + Area.ToString();
        }

    }



    /// <summary>
    /// A circle section: adds two pie points, tagged PiePoint1 and PiePoint2, and a read-only angle
    /// from tag a, on top of the inherited center and circle point.
    /// </summary>
    public class SectionByCenter : CircleByCenter
    {
        internal static new class ID
        {
            /// <summary>
            /// Formatted with the 1-based index already turned into a string. The g specifier has
            /// no effect on a string argument, so index 0 gives "PiePoint1".
            /// </summary>
            public const string PiePointX = "PiePoint{0:g}";
            public const string a = "a";          
        }

        private ScreenCoordinate[] m_PiePoint;
        private double m_Angle;
        /// <summary>
        /// Replacing the array sends nothing. The loops below index elements 0 and 1, so a new
        /// array needs at least two entries.
        /// </summary>
        public ScreenCoordinate[] PiePoint {get {return m_PiePoint;}set{ m_PiePoint = value; }}
        public double Angle {get{return m_Angle;}}

        //Object Functions.
        public SectionByCenter(IxveMexRemoteAPI Parent) : base(Parent)
        {
            // Set after CircleByCenter's constructor has already set CircleCenterRadius.
            m_Type = eType.SectionCenterRadius;
            m_PiePoint = new ScreenCoordinate[2];
            for (int i = 0; i < 2; i++)
            {
                m_PiePoint[i] = new ScreenCoordinate(this, 0, 0, 0, 0);
            }
            m_Angle = 0;
        }
        public override void Update(string[] Description)
        {
            base.Update(Description);

            for (int i = 0; i < 2; i++)
            {
                Property.Get(Description, string.Format(ID.PiePointX, (i+1).ToString()), ref m_PiePoint[i]);
            }
            // The angle is only read; GetDescriptionTagList does not send it.
            Property.Get(Description, ID.a, ref m_Angle);
        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            for (int i = 0; i < 2; i++)
            {
                Property.Add(Description, string.Format(ID.PiePointX, (i + 1).ToString()), PiePoint[i], CoordType);
            }
        }
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            for (int i = 0; i < 2; i++)
            {
                UpdateCoordinate(m_PiePoint[i], string.Format(ID.PiePointX, (i + 1).ToString()), ref coord);
            }
        }
        public override string ToString()
        {
            // Like the circle's text, with the section angle placed before radius, circumference
            // and area.
            return Name + "[" + (int)Type + "] (" + GUID + ") a = " + Angle.ToString() + " r=" + Radius.ToString() + " U=" + Circumfence.ToString() + " A=" + Area.ToString();
        }
    }



    /// <summary>
    /// A circle through three points. It keeps its own three-element array named PointOnCircle,
    /// which hides CircleByCenter.PointOnCircle inside this class, while the inherited methods
    /// still read, write and check the single point under the PointOnCircle tag.
    /// </summary>
    public class CircleBy3Points : CircleByCenter
    {
        internal static new class ID
        {
            /// <summary>
            /// Gives Point1OnCircle, Point2OnCircle and Point3OnCircle for indices 0 to 2.
            /// </summary>
            public const string PointXOnCircle = "Point{0:g}OnCircle";
        }

        private ScreenCoordinate[] m_PointOnCircle;
        public ScreenCoordinate[] PointOnCircle { get {return m_PointOnCircle;} set {m_PointOnCircle = value;} }

        //Object Functions.
        public CircleBy3Points(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.CircleThreePoints;
            m_PointOnCircle = new ScreenCoordinate[3];
            for (int i = 0; i < 3; i++)
            {
                m_PointOnCircle[i] = new ScreenCoordinate(this,0,0,0,0);
            }
        }
        public override void CoordinateChanged(Coordinate coord)
        {
            // Checks the center and the single circle point through the base first, then the three
            // numbered points.
            base.CoordinateChanged(coord);
            for (int i = 0; i < 3; i++)
            {
                UpdateCoordinate(m_PointOnCircle[i], string.Format(ID.PointXOnCircle, (i+1).ToString()), ref coord);
            }
        }
        public override void Update(string[] Description)
        {
            base.Update(Description);
            for (int i = 0; i < 3; i++)
            {
                // Runs after the base has read the center, the single point, the colors and the
                // results.
                Property.Get(Description, string.Format(ID.PointXOnCircle, (i+1).ToString()), ref m_PointOnCircle[i]);
            }
        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            for (int i = 0; i < 3; i++)
            {
                Property.Add(Description, string.Format(ID.PointXOnCircle, (i + 1).ToString()), PointOnCircle[i], CoordType);
            }
        }
    }


    /// <summary>
    /// Base for instruments with a variable number of points, counted by the PointCount tag. It
    /// leaves m_Type at the MeasureInstrument default; Polygon and PolygonDistToPoint set their
    /// own.
    /// </summary>
    public class MultiPointBase: MeasureInstrument
    {
        internal static new class ID
        {
            public const string PointCount = "PointCount";
            public const string PointX = "Point{0:g}";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }

        private List<ScreenCoordinate> m_Point;
        private Color m_ColorLine;
        private Color m_ColorHandle;

        /// <summary>
        /// Exposes the live list. Adding or removing points through it sends nothing, and the next
        /// Update resizes the list to PointCount.
        /// </summary>
        public List<ScreenCoordinate> Point {get {return m_Point;}}
        public Color ColorLine
        {
            get
            {
                return m_ColorLine;
            }
            set
            {
                UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine);
            }
        }
        public Color ColorHandle
        {
            get
            {
                return m_ColorHandle;
            }
            set
            {
                UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle);
            }
        }

        public MultiPointBase(IxveMexRemoteAPI Parent) : base(Parent)
        {
            m_Point = new List<ScreenCoordinate>(10);
            m_ColorLine = Color.Red;
            m_ColorHandle = Color.Blue;
        }
        public override void Update(string[] Description)
        {
            int NrPoints = 0;
            base.Update(Description);

            Property.Get(Description, ID.PointCount, ref NrPoints);
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);


            // Resizes the list to NrPoints by appending new points or dropping them from the end,
            // so existing ScreenCoordinate objects keep their identity. For example, 5 stored
            // points and a PointCount of 3 remove indices 4 and 3, while a PointCount of 7 appends
            // two new points.
            while (NrPoints > Point.Count)
            {
                Point.Add(new ScreenCoordinate(this,0,0,0,0));
            }
            while (NrPoints < Point.Count)
            {
                Point.RemoveAt(Point.Count - 1);
            }
            // One scratch coordinate is reused for every point. Its four values are copied into
            // the existing Point[i] instead of replacing the list entry, so references to Point[i]
            // held elsewhere see the new values.
            ScreenCoordinate coord = new ScreenCoordinate(this, 0, 0, 0, 0);
            for (int i = 0; i < NrPoints; i++)
            {
                Property.Get(Description, string.Format(ID.PointX , (i+1).ToString()), ref coord);
                Point[i].Absolute .X = coord.Absolute.X;
                Point[i].Absolute.Y = coord.Absolute.Y;
                Point[i].Screen.X = coord.Screen.X;
                Point[i].Screen.Y = coord.Screen.Y;
            }
        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
            // PointCount is written before the numbered points, and numbering is 1-based, so the
            // first list entry goes out as Point1.
            Property.Add(Description, ID.PointCount, Point.Count);
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorHandle, ColorHandle);
           
            ScreenCoordinate coord = new ScreenCoordinate(this, 0, 0, 0, 0);
            for (int i = 0; i < Point.Count; i++)
            {
                Property.Add(Description, string.Format(ID.PointX, (i + 1).ToString()), Point[i], CoordType);
            }

        }
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            // Checks every current point; a match at index 2, for example, is sent under the tag
            // Point3.
            for (int i = 0; i < m_Point.Count; i++)
            {
                UpdateCoordinate(m_Point[i], string.Format(ID.PointX, (i+1).ToString()), ref coord);
            }
        }
    }

    /// <summary>
    /// Adds a read-only perimeter and area taken from the U and A tags. Its CoordinateChanged and
    /// GetDescriptionTagList overrides only call the MultiPointBase versions.
    /// </summary>
    public class Polygon : MultiPointBase
    {
        internal static new class ID
        {
            public const string U = "U";
            public const string A = "A";
        }
        private double m_Circumfence;
        private double m_Area;

        public double Circumfence {get {return m_Circumfence;}}
        public double Area { get { return m_Area; } }


        public Polygon(IxveMexRemoteAPI Parent) : base(Parent)
        {
            // Set after the constructor chain, replacing the MeasureInstrument default that
            // MultiPointBase leaves in place.
            m_Type = eType.Polygon;
        }
        public override void Update(string[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.U, ref m_Circumfence);
            Property.Get(Description, ID.A, ref m_Area);
        }
        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);
        }

        public override string ToString()
        {
            return Name + "[" + (int)Type + "] (" + GUID + ") U=" + Circumfence.ToString() + " A=" + Area.ToString();
        }

    }


    /// <summary>
    /// A polygon plus a distance point, whose coordinates are sent, and a read-only distance d that
    /// is only read from the description.
    /// </summary>
    public class PolygonDistToPoint : Polygon
    {
        internal static new class ID
        {
            public const string DistancePoint = "DistancePoint";
            public const string d = "d";
        }

        private double m_Distance;
        private ScreenCoordinate m_DistancePoint;

        public double Distance { get { return m_Distance; } }
        public ScreenCoordinate DistancePoint { get { return m_DistancePoint; } set { m_DistancePoint = value; } }

        public PolygonDistToPoint(IxveMexRemoteAPI Parent) : base(Parent)
        {
            // Overwrites Polygon's type, which the base constructor set just before.
            m_Type = eType.PolygonDistToPoint;
            m_DistancePoint = new ScreenCoordinate(this,0,0,0,0);
        }
        public override void Update(string[] Description)
        {
            base.Update(Description);
            Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
            // d is only read; GetDescriptionTagList sends the distance point but not the distance.
            Property.Get(Description, ID.d, ref m_Distance);
        }
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            Property.Add(Description, ID.DistancePoint, DistancePoint, CoordType);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);
            // Checked after all of the polygon's numbered points.
            UpdateCoordinate(DistancePoint, ID.DistancePoint, ref coord);
        }

        public override string ToString()
        {
            return Name + "[" + (int)Type + "] (" + GUID + ") U=" + Circumfence.ToString() + " A=" + Area.ToString() + " d=" + Distance.ToString();
        }

    }
}
