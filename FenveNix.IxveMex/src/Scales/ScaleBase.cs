/*
 * Base for scale objects that keep local settings and send them to the remote side as "SCALE|"
 * text commands through the parent's CollectDataForWelmeVan. Derived classes set m_Type and extend
 * Update and GetDescriptionTagList, calling the base first. GetCreateDescriptionString joins the
 * resulting pairs, and CreateNew appends a command ID and sends them. The UpdateData overloads let
 * property setters send a change message only when a value differs and then store it. Unlike the
 * measuring instrument messages, these carry no GUID, so a change names only the tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.Scales
{
    public class ScaleBase : ScreenElementBase
    {
        #region enums
        /// <summary>
        /// Sent as a number in the Type tag, so the values 1 to 5 are what the remote side receives
        /// and renumbering changes the messages.
        /// </summary>
        public enum eType
        {
            OrthogonalProjection            = 1,
            PerspectiveProjection           = 2,
            CoordinateSystem2               = 3,
            CoordinateSystem1               = 4,
            PolarCoordinates                = 5,
        }
        #endregion
        #region members
        /// <summary>
        /// Not assigned here; ScaleOrthogonal, for example, sets it in its constructor.
        /// </summary>
        protected eType m_Type;
        private bool m_ShowReferencePermanently;
        #endregion
        #region properties
        public eType Type
        {
            get 
            {
                return this.m_Type; 
            }
        }
        public bool ShowReferencePermanently
        {
            get
            {
                return this.m_ShowReferencePermanently;
            }
            // Stored without a change message; the value reaches the remote side only in the
            // description built for CreateNew.
            set
            {
                this.m_ShowReferencePermanently = value;
            }
        }
        #endregion
        #region constructors / destructors
        public ScaleBase( IxveMexRemoteAPI Parent )
            :base(Parent)
        {
        }
        #endregion
        #region public methods
        /// <summary>
        /// Reads only the ShowReferencePermanently tag, by ref and without sending anything;
        /// ScaleOrthogonal's override calls this first and then reads its own tags.
        /// </summary>
        public virtual void Update( string[] Description )
        {
            Property.Get( Description, "ShowReferencePermanently", ref this.m_ShowReferencePermanently );
        }
        /// <summary>
        /// Starts the pair list with Type and ShowReferencePermanently, so these lead when an
        /// override calls it first. A null list is created and handed back through ref.
        /// </summary>
        public virtual void GetDescriptionTagList( Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description )
        {
            if ( Description == null )
            {
                Description = new List<KeyValuePair<string,string>>(5);
            }
            Property.Add( Description, "Type", (double) this.Type );
            Property.Add( Description, "ShowReferencePermanently", this.ShowReferencePermanently );
        }
        /// <summary>
        /// Not virtual and, unlike the measuring instrument version, adds no Mode=add tag. The
        /// result is "SCALE|" followed by Key=Value| for each pair, ending in '|' so CreateNew can
        /// append CmdID directly.
        /// </summary>
        public string GetCreateDescriptionString( Coordinate.eType CoordType )
        {
            List<KeyValuePair<string, string>> Description = new List<KeyValuePair<string, string>>(5);
            GetDescriptionTagList( CoordType, ref Description );
            string descriptionString = "SCALE|";
            for (int loop = 0; loop < Description.Count; loop++)
            {
                descriptionString += Description[loop].Key + "=" + Description[loop].Value + "|";
            }
            return descriptionString;
        }
        public void CreateNew( Coordinate.eType CoordType )
        {
            // request: IxveMex, please create this @QueueID
            m_Parent.CollectDataForWelmeVan( this.GetCreateDescriptionString( CoordType ) +
                                            "CmdID=" + m_Parent.GetNextCommandID().ToString() );
        }
        #endregion

        #region public methods overwritten
        /// <summary>
        /// ScreenElementBase does not override ToString, so this returns the object's type name.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
        #endregion

        #region IIxveMexElement Members (internal)
        /// <summary>
        /// Same compare, send and store pattern as the other overloads: no message and no command
        /// ID are used when the values are equal.
        /// </summary>
        internal bool UpdateData( string TagID, string OldValue, string NewValue, ref string NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // request: IxveMex, please change screenelement @QueueID
                m_Parent.CollectDataForWelmeVan("SCALE|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" +
                                                TagID + "=" + NewValue);
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }
        internal bool UpdateData(string TagID, bool OldValue, bool NewValue, ref bool NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // request: IxveMex, please change screenelement @QueueID
                m_Parent.CollectDataForWelmeVan("SCALE|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" +
                                               TagID + "=" + (NewValue ? "true" : "false"));
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }
        internal bool UpdateData(string TagID, Color OldValue, Color NewValue, ref Color NewSetValue)
        {
            if ( !this.ColorsEqual( OldValue, NewValue ) )
            {
                // Alpha is dropped: the colour is packed as R + 256*G + 65536*B, so Color.Blue
                // gives 16711680.
                int colorinteger = NewValue.R + 256 * NewValue.G + 65536 * NewValue.B;
                // request: IxveMex, please change screenelement @QueueID
                m_Parent.CollectDataForWelmeVan("SCALE|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" +
                                                TagID + "=" + colorinteger.ToString() );
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends up to two messages, TagID_Absolute and TagID_Screen, each with its own command ID,
        /// for whichever part changed, and stores the new object when either did.
        /// </summary>
        internal bool UpdateData( string TagID, ScreenCoordinate OldValue, ScreenCoordinate NewValue, ref ScreenCoordinate NewSetValue)
        {
            if ( OldValue.Absolute.X != NewValue.Absolute.X ||
                 OldValue.Absolute.Y != NewValue.Absolute.Y ||
                 OldValue.Screen.X   != NewValue.Screen.X   || 
                 OldValue.Screen.Y   != NewValue.Screen.Y )
            {
                if ( OldValue.Absolute.X != NewValue.Absolute.X ||
                     OldValue.Absolute.Y != NewValue.Absolute.Y )
                {
                    m_Parent.CollectDataForWelmeVan("SCALE|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" +
                                                    TagID + "_Absolute=" + 
                                                    NewValue.Absolute.X.ToString() + "/" + 
                                                    NewValue.Absolute.Y.ToString());
                }
                if ( OldValue.Screen.X != NewValue.Screen.X ||
                     OldValue.Screen.Y != NewValue.Screen.Y )
                {
                    m_Parent.CollectDataForWelmeVan("SCALE|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|" + 
                                                    TagID + "_Screen=" + 
                                                    NewValue.Screen.X.ToString() + "/" + 
                                                    NewValue.Screen.Y.ToString());
                }
                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        #endregion

    }
}
