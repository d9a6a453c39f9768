/*
 * Keeps a local copy of one measuring instrument's settings and mirrors changes to the remote side
 * as text commands passed to the parent's CollectDataForWelmeVan. Property setters route through
 * the UpdateData overloads. These send a "MEASUREINSTRUMENT|Mode=change" message with a fresh
 * command ID and the GUID only when the value differs, then store it. Update goes the other way:
 * it copies values from a received description array straight into the fields, so nothing is
 * echoed back, and then marks the object Updated. CreateNew and Delete send add and remove
 * messages, and the static StartSinglePointDefinitionMode starts an interactive definition on the
 * remote side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Change and remove messages identify the instrument by GUID, and all messages leave through
    /// the m_Parent field inherited from ScreenElementBase.
    /// </summary>
    public class MeasureInstrument : ScreenElementBase
    {
        #region enums
        /// <summary>
        /// describing the different measureinstruments
        /// </summary>
        public enum eType
        {
            /// <summary>
            /// The integer values, not the declaration order, are what travel in the Type tag of
            /// add messages and in StartSinglePointDefinitionMode, so renumbering a member changes
            /// what the remote side receives. The values are not contiguous: 4, 10, 15 and 16 are
            /// not used.
            /// </summary>
            TriangularRuler = 1,
            CoordinateSystem = 2,
            DoubleCrossHair = 3,

            CircleCenterRadius = 5,
            CircleCenterRadiusDistToPoint = 19,
            CircleCenterRadiusSection = 21,
            CircleCenterRadiusPart = 33,

            CircleThreePoints = 6,
            CircleThreePointsSection = 22,
            CircleThreePointsDistToPoint = 20,
            CircleThreePointsPart = 34,

            CircleDiameter = 36,
            CircleDiameterDistToPoint = 37,
            CircleDiameterSection = 38,
            CircleDiameterPart = 39,


            InterpolationCircle = 26,
            InterpolationCircleDistToPoint = 27,
            InterpolationCircleSection = 28,
            InterpolationCirclePart = 35,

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

            MarkerPoint = 29,
            CaloTest = 30,
            ConcentricCircles = 31,
            HelpLine = 32,
        }

        #endregion

        #region internal classes and constants - representing the tags in the descriptionstring
        /// <summary>
        /// The same strings serve as keys when Update reads a description and when the setters and
        /// GetDescriptionTagList write one, so renaming a constant changes both directions.
        /// </summary>
        internal static class ID
        {
            public const string GUID = "GUID";
            public const string Name = "Name";
            public const string ExtID = "ExtID";
            public const string Visible = "Visible";
            public const string Enabled = "Enabled";
            public const string CanMoveInfoFieldDisabled = "CanMoveInfoFieldDisabled";
            public const string StatisticData = "StatisticData";
            public const string ColorInfoText = "ColorInfoText";
            public const string ColorInfoBorder = "ColorInfoBorder";
            public const string ColorInfoBackground = "ColorInfoBackground";
            public const string InfoLabel = "InfoLabel";
    
            public const string DrawInfoLabel = "DrawInfoLabel";
            public const string VisibleElementsInInfoField = "VisibleElementsInInfoField";
            public const string VisibleStatisticElementsInInfoField = "VisibleStatisticElementsInInfoField";
        }
        #endregion

        #region members
        /// <summary>
        /// Not assigned in this class; the Type property and the Type tag of GetDescriptionTagList
        /// report whatever a derived class stores here.
        /// </summary>
        protected eType m_Type;

        /// <summary>
        /// Has no public setter: apart from the constructor's empty default it is filled only by
        /// Update. It is embedded in every change and remove message, so those messages carry an
        /// empty GUID until Update has read one.
        /// </summary>
        private string m_GUID;
        private string m_Name;
        /// <summary>
        /// Starts as an empty string rather than null, so the constructor's ExtID = "" assignment
        /// finds no difference and sends no change message.
        /// </summary>
        private string m_ExtID = "";
        private bool m_Visible;
        private bool m_Enabled;
        private bool m_CanMoveInfoFieldDisabled;
        private bool m_StatisticData;
        private ScreenCoordinate m_InfoLabel;

        /// <summary>
        /// Set by Update once a description has been read; the constructor clears it, and otherwise
        /// only the public setter changes it.
        /// </summary>
        private bool m_Updated = false;

        /// <summary>
        /// Its setter stores directly without a change message, so a new value reaches the remote
        /// side only through a later add description.
        /// </summary>
        private bool m_DrawInfoLabel;


        private Color m_ColorInfoText;
        private Color m_ColorInfoBackground;
        private Color m_ColorInfoBorder;

        private string m_VisibleElementsInInfoField;
        private string m_VisibleStatisticElementsInInfoField;

        #endregion

        #region properties
        public virtual eType Type
        {
            get 
            {
                return this.m_Type; 
            }
        }
        public string GUID
        {
            get
            {
                return this.m_GUID;
            }
        }
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            // '|' separates tags and '=' separates key from value in every message built here, so
            // both are replaced by '_' before comparing and sending; for example, "A|B=1" is
            // stored and sent as "A_B_1". A null value throws on Replace before anything is sent.
            set
            {
                value = value.Replace('|', '_');
                value = value.Replace('=', '_');
                this.UpdateData(ID.Name, this.m_Name, value, ref this.m_Name);
            }
        }
        public string ExtID
        {
            get
            {
                return this.m_ExtID;
            }
            // Same replacement as Name; UpdateData then compares the replaced text, so assigning
            // "x|y" while "x_y" is stored sends nothing.
            set
            {
                value = value.Replace('|', '_');
                value = value.Replace('=', '_');
                this.UpdateData(ID.ExtID, this.m_ExtID, value, ref this.m_ExtID);
            }
        }
        public bool Visible
        {
            get
            {
                return this.m_Visible;
            }
            set
            {
                this.UpdateData(ID.Visible, this.m_Visible, value, ref this.m_Visible);
            }
        }
        public bool Enabled
        {
            get
            {
                return this.m_Enabled;
            }
            set
            {
                this.UpdateData(ID.Enabled, this.m_Enabled, value, ref this.m_Enabled);
            }
        }
        public bool CanMoveInfoFieldDisabled
        {
            get
            {
                return this.m_CanMoveInfoFieldDisabled;
            }
            set
            {
                this.UpdateData(ID.CanMoveInfoFieldDisabled, this.m_CanMoveInfoFieldDisabled, value, ref this.m_CanMoveInfoFieldDisabled);
            }
        }
        public bool StatisticData
        {
            get
            {
                return this.m_StatisticData;   
            }
            set
            {
                this.UpdateData(ID.StatisticData, this.m_StatisticData, value, ref this.m_StatisticData);
            }
        }
        public ScreenCoordinate InfoLabel
        {
            get
            {
                return this.m_InfoLabel;
            }
            // Compared part by part in the ScreenCoordinate overload of UpdateData, which may send
            // separate _Absolute and _Screen messages.
            set
            {
                this.UpdateData(ID.InfoLabel, this.m_InfoLabel, value, ref this.m_InfoLabel);
            }
        }
        public bool Updated
        {
            get {
                return this.m_Updated;
            }
            set
            {
                this.m_Updated = value;
            }
        }

        public bool DrawInfoLabel
        {
            get
            {
                return this.m_DrawInfoLabel;
            }
            set
            {
                this.m_DrawInfoLabel = value;
            }
        }
        #endregion

        #region properties for Color managment
        public Color ColorInfoText
        {
            get
            {
                return this.m_ColorInfoText;
            }
            set
            {
                // The Color overload compares all four ARGB channels but sends only a packed RGB
                // integer.
                this.UpdateData(ID.ColorInfoText, this.m_ColorInfoText, value, ref this.m_ColorInfoText);
            }
        }
        public Color ColorInfoBackground
        {
            get
            {
                return this.m_ColorInfoBackground;
            }
            set
            {
                this.UpdateData(ID.ColorInfoBackground, this.m_ColorInfoBackground, value, ref this.m_ColorInfoBackground);
            }
        }
        public Color ColorInfoBorder
        {
            get
            {
                return this.m_ColorInfoBorder;
            }
            set
            {
                this.UpdateData(ID.ColorInfoBorder, this.m_ColorInfoBorder, value, ref this.m_ColorInfoBorder);
            }
        }

        public string VisibleElementsInInfoField
        {
            get 
            {
                return this.m_VisibleElementsInInfoField;
            }
            set
            {
                value = value.Replace('|', '_');
                value = value.Replace('=', '_');
                this.UpdateData(ID.VisibleElementsInInfoField, this.m_VisibleElementsInInfoField, value, ref this.m_VisibleElementsInInfoField);
                this.m_VisibleElementsInInfoField = value;
            }
        }
        public string VisibleStatisticElementsInInfoField
        {
            get
            {
                return this.m_VisibleStatisticElementsInInfoField;
            }
            set
            {
                // The equality check uses the raw value, before '|' and '=' are replaced, and
                // UpdateData compares again afterwards. With "a_b" stored, assigning "a|b" passes
                // here, becomes "a_b" and sends nothing. A null value that differs from the stored
                // text throws on Replace.
                if ( this.m_VisibleStatisticElementsInInfoField != value )
                {
                    value = value.Replace('|', '_');
                    value = value.Replace('=', '_');
                    this.UpdateData(ID.VisibleStatisticElementsInInfoField, this.m_VisibleStatisticElementsInInfoField, value, ref this.m_VisibleStatisticElementsInInfoField);
                }
            }
        }
        #endregion

        #region constructors / destructors
        /// <summary>
        /// Defaults are assigned through the property setters, so each value that differs from the
        /// field's initial value already sends a change message during construction. ExtID stays
        /// silent because m_ExtID already holds "". m_GUID and m_InfoLabel are written to the
        /// fields directly and send nothing, and DrawInfoLabel's setter never sends.
        /// </summary>
        public MeasureInstrument( IxveMexRemoteAPI Parent )
            :base( Parent)
        {
            this.Name = "";
            this.m_GUID = "";
            this.ExtID = "";
            this.Enabled = true;
            this.Visible = true;
            this.DrawInfoLabel = true;
            // Written to the field directly, so no coordinate change message is sent for the
            // initial values.
            this.m_InfoLabel = new ScreenCoordinate( this, 0, 0, 0, 0 );
            this.ColorInfoBackground = Color.LightGray;
            this.ColorInfoBorder = Color.Black;
            this.ColorInfoText = Color.Black;
            this.Updated = false;
        }
        #endregion

        #region interaction
        /// <summary>
        /// Takes the next command ID from the parent, sends an APPLICATION action carrying the type
        /// number, name, external ID and that ID, and returns the ID. Example: with
        /// CircleThreePoints and a next command ID of 7, the message is
        /// "APPLICATION|Action=StartMeasureInstrumentDefinition|Type=6|Name=…|ExtID=…|CmdID=7" and
        /// 7 is returned.
        /// </summary>
        public static int  StartSinglePointDefinitionMode(IxveMexRemoteAPI Parent, eType Type, string Name, string ExtID)
        {
            int tmpCmdID = Parent.GetNextCommandID();
            Parent.CollectDataForWelmeVan("APPLICATION|Action=StartMeasureInstrumentDefinition|Type=" + ((int) Type ).ToString() + 
                                         "|Name=" + Name + "|ExtID=" + ExtID + "|CmdID=" + tmpCmdID.ToString() );
            return tmpCmdID;
        }
        /// <summary>
        /// Sends the same message, but the type number is taken as given, so values outside eType
        /// are sent unchanged.
        /// </summary>
        public static int StartSinglePointDefinitionMode(IxveMexRemoteAPI Parent, int Type, string Name, string ExtID)
        {
            int tmpCmdID = Parent.GetNextCommandID();
            Parent.CollectDataForWelmeVan("APPLICATION|Action=StartMeasureInstrumentDefinition|Type=" + Type.ToString() + "|Name=" + Name + "|ExtID=" + ExtID + "|CmdID=" + tmpCmdID.ToString() );
            return tmpCmdID;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Copies every tag listed in ID out of the description, all 14 of them; Type is not read
        /// here. Derived classes can extend it because it is virtual.
        /// </summary>
        public virtual void Update(string[] Description)
        {
            // Fields are written by ref rather than through the setters, so applying a description
            // never sends change messages back.
            Property.Get( Description, ID.GUID, ref this.m_GUID );
            Property.Get( Description, ID.Name, ref this.m_Name );
            Property.Get( Description, ID.ExtID, ref this.m_ExtID );
            Property.Get( Description, ID.Visible, ref this.m_Visible );
            Property.Get( Description, ID.Enabled, ref this.m_Enabled );
            Property.Get( Description, ID.StatisticData, ref this.m_StatisticData );
            Property.Get( Description, ID.CanMoveInfoFieldDisabled, ref this.m_CanMoveInfoFieldDisabled );
            Property.Get( Description, ID.ColorInfoText, ref this.m_ColorInfoText );
            Property.Get( Description, ID.ColorInfoBorder, ref this.m_ColorInfoBorder );
            Property.Get( Description, ID.ColorInfoBackground, ref this.m_ColorInfoBackground );
            
            Property.Get( Description, ID.InfoLabel, ref this.m_InfoLabel );
            Property.Get( Description, ID.DrawInfoLabel, ref this.m_DrawInfoLabel );
            Property.Get(Description, ID.VisibleElementsInInfoField, ref this.m_VisibleElementsInInfoField);
            Property.Get(Description, ID.VisibleStatisticElementsInInfoField, ref this.m_VisibleStatisticElementsInInfoField);

            this.Updated = true;
        }
        /// <summary>
        /// Builds the key/value pairs of the add description. It is virtual so derived classes can
        /// append their own tags, and CoordType is used only to describe InfoLabel.
        /// </summary>
        public virtual void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description)
        {
            // Creating the list when it is null is why Description is passed by ref: the caller
            // gets the new list back.
            if ( Description == null )
            {
                Description = new List<KeyValuePair<string,string>>(5);
            }
            // Name, ExtID and StatisticData are added only when non-empty or true, so a default
            // instrument's description omits them. GUID, CanMoveInfoFieldDisabled and both
            // VisibleElements tags are never added here.
            if ( Name.Length > 0 )
            {
                Property.Add( Description, ID.Name, Name );
            }
            if (ExtID.Length > 0)
            {
                Property.Add( Description, ID.ExtID, m_ExtID );
            }
            // Type goes out as a number through the double overload of Property.Add.
            Property.Add( Description, "Type", (double) this.Type );
            Property.Add( Description, ID.Visible, Visible );
            Property.Add( Description, ID.Enabled, Enabled );
            if ( StatisticData )
            {
                Property.Add( Description, ID.StatisticData, StatisticData );
            }
            Property.Add( Description, ID.ColorInfoText, ColorInfoText );
            Property.Add( Description, ID.ColorInfoBorder, ColorInfoBorder );
            Property.Add( Description, ID.ColorInfoBackground, ColorInfoBackground );
            Property.Add( Description, ID.InfoLabel, InfoLabel,CoordType );
            Property.Add( Description, ID.DrawInfoLabel, DrawInfoLabel );
        }
        /// <summary>
        /// Does nothing in this class.
        /// </summary>
        public virtual void UpdateColor()
        {
        }
        /// <summary>
        /// Turns the pair list into one add message: "MEASUREINSTRUMENT|Mode=add|" followed by
        /// Key=Value| for each pair. For an instrument named R1 without ExtID or statistic data it
        /// starts "MEASUREINSTRUMENT|Mode=add|Name=R1|Type=", with the value texts chosen by
        /// Property.Add. A derived GetDescriptionTagList is picked up through the virtual call.
        /// </summary>
        public virtual string GetCreateDescriptionString(Coordinate.eType CoordType)
        {
            List<KeyValuePair<string,string>> Description = new List<KeyValuePair<string, string>>( 5  );

            GetDescriptionTagList( CoordType, ref  Description);
            string descriptionString = "MEASUREINSTRUMENT|Mode=add|";

            // Every pair ends with '|', so the string ends with a separator and CreateNew can
            // append CmdID directly.
            for ( int loop = 0; loop < Description.Count; loop ++)
            {
                descriptionString += Description[loop].Key + "=" + Description[loop].Value + "|";
            }

            return descriptionString;
        }
        /// <summary>
        /// The add message carries no GUID; the command ID is fetched after the description is
        /// built and appended as the last tag.
        /// </summary>
        public void CreateNew(Coordinate.eType CoordType)
        {
            // request: IxveMex, please create this @QueueID
            m_Parent.CollectDataForWelmeVan( this.GetCreateDescriptionString( CoordType ) +
                                            "CmdID=" + m_Parent.GetNextCommandID().ToString() );
        }

        #endregion

        #region public methods overwritten
        /// <summary>
        /// Formats as Name(GUID), followed by [ExtID] only when ExtID is non-empty; Name "R1", GUID
        /// "g1" and ExtID "" give "R1(g1)".
        /// </summary>
        public override string ToString()
        {
            return this.Name + 
                   "(" + this.GUID + ")" +
                   (this.ExtID.Length > 0 ? "[" + this.ExtID + "]" : "");
        }
        #endregion

        #region public Interaction
        /// <summary>
        /// Only sends the remove request with a new command ID and the current GUID; no local field
        /// changes.
        /// </summary>
        public void Delete()
        {
            // request: IxveMex, please delete this @QueueID
            m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=remove|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID);
        }
        #endregion

        #region contol events
        /// <summary>
        /// Passes the changed coordinate to UpdateCoordinate together with InfoLabel; a coordinate
        /// that is neither InfoLabel's Screen nor its Absolute part is ignored.
        /// </summary>
        public override void CoordinateChanged(Coordinate coord)
        {
            this.UpdateCoordinate( this.InfoLabel, ID.InfoLabel, ref coord);
        }
        #endregion

        #region IIxveMexElement Members (internal)

        /// <summary>
        /// All UpdateData overloads follow one pattern: when the values differ, they send one
        /// change message with a fresh command ID, the GUID and TagID=value, store the new value
        /// through the ref parameter and return true. Equal values send nothing, use no command ID
        /// and return false. Strings are compared by value and sent as they are, so the string
        /// setters replace '|' and '=' before calling.
        /// </summary>
        internal bool UpdateData(string TagID, string OldValue, string NewValue, ref string NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // request: IxveMex, please change screenelement @QueueID
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" + 
                                                TagID + "=" + NewValue);
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Booleans are written as the lowercase literals "true" and "false" rather than through
        /// ToString, which would give "True" and "False".
        /// </summary>
        internal bool UpdateData(string TagID, bool OldValue, bool NewValue, ref bool NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // request: IxveMex, please change screenelement @QueueID
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" +
                                               TagID + "=" + (NewValue ? "true" : "false"));
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }
        /// <summary>
        /// ColorsEqual treats two colours as equal when R, G, B and A all match.
        /// </summary>
        internal bool UpdateData(string TagID, Color OldValue, Color NewValue, ref Color NewSetValue)
        {
            if (!this.ColorsEqual(OldValue, NewValue))
            {
                // Alpha is not sent: the colour is packed as R + 256*G + 65536*B. LightGray (211,
                // 211, 211) becomes 211 + 54016 + 13828096 = 13882323, and Blue (0, 0, 255)
                // becomes 16711680.
                int colorinteger = NewValue.R + 256 * NewValue.G + 65536 * NewValue.B;
                // request: IxveMex, please change screenelement @QueueID
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" +
                                                TagID + "=" + colorinteger.ToString());
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the Absolute and Screen parts separately and sends one message per changed
        /// part, TagID_Absolute=X/Y and TagID_Screen=X/Y, each with its own command ID. Example: an
        /// InfoLabel whose screen part moves from 10/10 to 20/10 while the absolute part stays
        /// sends only "InfoLabel_Screen=20/10". The whole object is stored when either part
        /// changed.
        /// </summary>
        internal bool UpdateData(string TagID, ScreenCoordinate OldValue, ScreenCoordinate NewValue, ref ScreenCoordinate NewSetValue)
        {
            if (OldValue.Absolute.X != NewValue.Absolute.X ||
                 OldValue.Absolute.Y != NewValue.Absolute.Y ||
                 OldValue.Screen.X   != NewValue.Screen.X   ||
                 OldValue.Screen.Y   != NewValue.Screen.Y)
            {
                if (OldValue.Absolute.X != NewValue.Absolute.X ||
                     OldValue.Absolute.Y != NewValue.Absolute.Y)
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" +
                                                    TagID + "_Absolute=" +
                                                    NewValue.Absolute.X.ToString() + "/" +
                                                    NewValue.Absolute.Y.ToString());
                }
                if (OldValue.Screen.X != NewValue.Screen.X ||
                     OldValue.Screen.Y != NewValue.Screen.Y)
                {
                    m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + GUID + "|" +
                                                    TagID + "_Screen=" +
                                                    NewValue.Screen.X.ToString() + "/" +
                                                    NewValue.Screen.Y.ToString());
                }
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Picks the tag suffix from the new coordinate's Type: Screen sends TagID_Screen=X/Y and
        /// Absolute sends TagID_Absolute=X/Y. Unlike the other overloads, it stores and returns
        /// true for both types even when the values were equal and nothing was sent.
        /// </summary>
        internal bool UpdateData(string TagID, Coordinate OldValue, Coordinate NewValue, ref Coordinate NewSetValue)
        {
            switch ( NewValue.Type )
            {
                case Coordinate.eType.Screen:
                {
                    // A null OldValue counts as changed, which is how UpdateCoordinate makes the
                    // message go out unconditionally.
                    if (OldValue == null || OldValue.X != NewValue.X ||
                                            OldValue.Y != NewValue.Y)
                    {
                        // request: IxveMex, please change screenelement @QueueID
                        m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + 
                                                        this.m_Parent.GetNextCommandID().ToString() + 
                                                        "|GUID=" + GUID + "|" +
                                                        TagID + "_Screen=" + 
                                                        NewValue.X.ToString() + "/" + 
                                                        NewValue.Y.ToString());
                    }
                    NewSetValue = NewValue;
                    return true;
                }
                case Coordinate.eType.Absolute:
                {
                    if (OldValue == null || OldValue.X != NewValue.X ||
                                            OldValue.Y != NewValue.Y)
                    {
                        // request: IxveMex, please change screenelement @QueueID
                        m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + 
                                                        this.m_Parent.GetNextCommandID().ToString() + 
                                                        "|GUID=" + GUID + "|" +
                                                        TagID + "_Absolute=" + 
                                                        NewValue.X.ToString() + "/" + 
                                                        NewValue.Y.ToString());
                    }
                    NewSetValue = NewValue;
                    return true;
                }
            }
            // Any other coordinate type is neither sent nor stored.
            return false;
        }
        /// <summary>
        /// Checks whether coord is one of the two parts of screencoordinate. If so, it calls the
        /// Coordinate overload with a null old value so the message is always sent, with the suffix
        /// chosen by coord.Type. The ref target is coord itself, so no field of this object
        /// changes; only the message goes out. Any other coordinate returns false.
        /// </summary>
        internal bool UpdateCoordinate(ScreenCoordinate screencoordinate, string TagID, ref Coordinate coord)
        {
            if (screencoordinate.Screen.Equals( coord ) || screencoordinate.Absolute.Equals( coord ))
            {
                this.UpdateData( TagID, null, coord, ref coord );
                return true;
            }
            return false;
        }

        /// <summary>
        /// ToString follows the current culture, so a decimal comma is turned into a point: 1.5
        /// formatted as "1,5" is sent as "1.5".
        /// </summary>
        internal bool UpdateData(string TagID, double OldValue, double NewValue, ref double NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // request: IxveMex, please change screenelement @QueueID
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + 
                                                m_Parent.GetNextCommandID().ToString() + 
                                                "|GUID=" + GUID + "|" +
                                                TagID + "=" + NewValue.ToString().Replace( ',', '.' ));
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }
        #endregion


    }


}
