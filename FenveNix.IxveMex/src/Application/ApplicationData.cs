/*
 * Keeps a local copy of the WelmeVan application's settings for the IxveMex remote interface, and
 * finds and starts that application's executable. State comes in as a '|'-separated description
 * that Update parses. Update writes the fields directly, so applying it sends nothing back.
 * Settable properties work the other way: when a value really changes, they store it and queue an
 * "APPLICATION" command through the IxveMexRemoteAPI passed to the constructor. Each command holds
 * ProtokollBase.VALSEP-joined key=value pairs and ends with a fresh command ID. The availability
 * and start methods look for executables in the running program's directory and in its parent
 * directory.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace FenveNix.IxveMex.Application
{
    public class ApplicationData
    {
        /// <summary>
        /// Set once by the constructor. Every setter uses it twice: to queue its command and to
        /// draw the next command ID. It must therefore be non-null before any setter runs.
        /// </summary>
        private IxveMexRemoteAPI m_remoteAPI;

        #region ApplicationData

        /// <summary>
        /// Filled only by Update from the ApplicationPathAndFilename tag; empty until such a
        /// description arrives.
        /// </summary>
        private string m_WelmeVanPathAndFilename;

        /// <summary>
        /// Parsed from the VersionInfo tag. It stays Undefined until a description names one of the
        /// three known editions.
        /// </summary>
        private eVersionType m_VersionType;

        /// <summary>
        /// Undefined also means "either edition" in WelmeVanApplicationAvailable and
        /// StartWelmeVanApplication, which then try Base first and Pro second.
        /// </summary>
        public enum eVersionType
        {
            Undefined,
            Base,
            BaseForCommercialUse,
            Pro
        }

        /// <summary>
        /// Starts true. Update overwrites it from the MainMenuActive tag, and the setter reports a
        /// change as ChangeMainMenuMode with Active=true or false.
        /// </summary>
        private bool m_MainMenuActive;

        /// <summary>
        /// Both icon flags start true. On input they come from the TriangularRulerIcon and
        /// ScreenCutterIcon tags. In the ChangeTNAIcon command they are sent as TriangularRuler and
        /// ScreenCutter.
        /// </summary>
        private bool m_TaskbarRulerIconVisible;

        private bool m_TaskbarCutterIconVisible;

        /// <summary>
        /// Exchanged as a single string in both directions. The setter sends it unchanged after
        /// List=, and Update replaces it whole.
        /// </summary>
        private string m_ActiveMeasureFlexInstruments = "";

        private eMode m_Mode;

        /// <summary>
        /// Only Overlay and Window can be requested through Mode. MeasureFlexPreview can only be
        /// reported by Update, and Undefined queues nothing.
        /// </summary>
        public enum eMode
        {
            Undefined,
            Overlay,
            Window,
            MeasureFlexPreview,
        }

        private eAngleUnit m_AngleUnit;

        /// <summary>
        /// Degree is spelled Degrees on the wire in both directions, while Radiant and Gon keep
        /// their enum names.
        /// </summary>
        public enum eAngleUnit
        {
            Undefined,
            Degree,
            Radiant,
            Gon,
        }

        /// <summary>
        /// Stored as a Rectangle but exchanged as edges. Commands carry Left, Top, Right and
        /// Bottom, and Update rebuilds width and height from them.
        /// </summary>
        private Rectangle m_OverlayClipRect;

        private string m_Filename;

        /// <summary>
        /// OffsetX, OffsetY and Zoom have no setters. They change only when Update finds their
        /// tags.
        /// </summary>
        private double m_OffsetX;

        private double m_OffsetY;

        private int m_Zoom;

        /// <summary>
        /// Only this flag can be changed from here; the directory path itself has no setter and
        /// comes only from Update.
        /// </summary>
        private bool m_WatchDirectoryActive;

        private string m_WatchDirectory;

        private bool m_WindowMeasureInstrumentToolBarVisible;

        private bool m_WindowDataSourceToolBarVisible;

        private bool m_WindowStatusBarVisible;

        private bool m_WindowMainMenuVisible;

        /// <summary>
        /// Starts at 100 before any description arrives. The setter sends it as a decimal string
        /// after Value=.
        /// </summary>
        private int m_InfoFontSizeScaleFactor = 100;

        /// <summary>
        /// Holds exactly four text lists, all created in the constructor. Update fills them by
        /// index 0 to 3 and relies on all four existing.
        /// </summary>
        private List<List<string>> m_AdditionalInfos = new List<List<string>>();

        public string WelmeVanPathAndFilename
        {
            get
            {
                return m_WelmeVanPathAndFilename;
            }
        }

        public eVersionType VersionType
        {
            get
            {
                return m_VersionType;
            }
        }

        /// <summary>
        /// Writing the current value does nothing. A change is stored first and then queued as a
        /// ChangeToolbar command with this key and true or false.
        /// </summary>
        public bool WindowMeasureInstrumentToolBarVisible
        {
            get
            {
                return m_WindowMeasureInstrumentToolBarVisible;
            }

            set
            {
                if ( m_WindowMeasureInstrumentToolBarVisible != value )
                {
                    m_WindowMeasureInstrumentToolBarVisible = value;
                    // For true the queued text is APPLICATION, Action=ChangeToolbar,
                    // WindowMeasureInstrumentToolBarVisible=true and CmdID=<next id>, joined by
                    // ProtokollBase.VALSEP.
                    if ( m_WindowMeasureInstrumentToolBarVisible )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowMeasureInstrumentToolBarVisible=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowMeasureInstrumentToolBarVisible=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                }
            }
        }

        public bool WindowDataSourceToolBarVisible
        {
            get
            {
                return m_WindowDataSourceToolBarVisible;
            }

            set
            {
                if ( m_WindowDataSourceToolBarVisible != value )
                {
                    m_WindowDataSourceToolBarVisible = value;
                    if ( m_WindowDataSourceToolBarVisible )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowDataSourceToolBarVisible=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowDataSourceToolBarVisible=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                }
            }
        }

        /// <summary>
        /// The status bar shares the ChangeToolbar action with the toolbars; only the key differs.
        /// </summary>
        public bool WindowStatusBarVisible
        {
            get
            {
                return m_WindowStatusBarVisible;
            }

            set
            {
                if ( m_WindowStatusBarVisible != value )
                {
                    m_WindowStatusBarVisible = value;
                    if ( m_WindowStatusBarVisible )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowStatusBarVisible=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowStatusBarVisible=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                }
            }
        }

        /// <summary>
        /// A separate field and key from MainMenuActive. That property uses its own
        /// ChangeMainMenuMode action with an Active key.
        /// </summary>
        public bool WindowMainMenuVisible
        {
            get
            {
                return m_WindowMainMenuVisible;
            }

            set
            {
                if ( m_WindowMainMenuVisible != value )
                {
                    m_WindowMainMenuVisible = value;
                    if ( m_WindowMainMenuVisible )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowMainMenuVisible=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeToolbar" + ProtokollBase.VALSEP + "WindowMainMenuVisible=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                }
            }
        }


        /// <summary>
        /// No setter; the value comes only from the Filename tag in Update.
        /// </summary>
        public string Filename
        {
            get
            {
                return m_Filename;
            }
        }

        public double OffsetX
        {
            get
            {
                return m_OffsetX;
            }
        }

        public double OffsetY
        {
            get
            {
                return m_OffsetY;
            }
        }

        public int Zoom
        {
            get
            {
                return m_Zoom;
            }
        }

        public bool WatchDirectoryActive
        {
            get
            {
                return m_WatchDirectoryActive;
            }

            set
            {
                // Only the active flag is sent, under the SetWatchDirectory action; the path in
                // WatchDirectory is never part of this command.
                if ( m_WatchDirectoryActive != value )
                {
                    m_WatchDirectoryActive = value;
                    if ( m_WatchDirectoryActive )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=SetWatchDirectory" + ProtokollBase.VALSEP + "WatchDirectoryActive=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=SetWatchDirectory" + ProtokollBase.VALSEP + "WatchDirectoryActive=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                }
            }
        }

        public string WatchDirectory
        {
            get
            {
                return m_WatchDirectory;
            }

        }

        public string ActiveMeasureFlexInstruments
        {
            get
            {
                return m_ActiveMeasureFlexInstruments;
            }

            set
            {
                // Compared by string equality, so setting the same list text again queues nothing.
                if ( m_ActiveMeasureFlexInstruments != value )
                {
                    m_ActiveMeasureFlexInstruments = value;
                    m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeActiveMeasureFlexInstrumentList" + ProtokollBase.VALSEP + "List=" + m_ActiveMeasureFlexInstruments + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                }
            }
        }

        public bool MainMenuActive
        {
            get
            {
                return m_MainMenuActive;
            }

            set
            {
                if ( m_MainMenuActive != value )
                {
                    m_MainMenuActive = value;
                    // Sent under the key Active, not under the property name.
                    if ( m_MainMenuActive )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeMainMenuMode" + ProtokollBase.VALSEP + "Active=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeMainMenuMode" + ProtokollBase.VALSEP + "Active=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                }
            }
        }

        public bool TaskbarRulerIconVisible
        {
            get
            {
                return m_TaskbarRulerIconVisible;
            }

            set
            {
                if ( m_TaskbarRulerIconVisible != value )
                {
                    m_TaskbarRulerIconVisible = value;
                    if ( m_TaskbarRulerIconVisible )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeTNAIcon" + ProtokollBase.VALSEP + "TriangularRuler=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeTNAIcon" + ProtokollBase.VALSEP + "TriangularRuler=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                }
            }
        }

        public bool TaskbarCutterIconVisible
        {
            get
            {
                return m_TaskbarCutterIconVisible;
            }

            set
            {
                if ( m_TaskbarCutterIconVisible != value )
                {
                    m_TaskbarCutterIconVisible = value;
                    if ( m_TaskbarCutterIconVisible )
                    { 
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeTNAIcon" + ProtokollBase.VALSEP + "ScreenCutter=true" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
                    else
                    {
                        m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeTNAIcon" + ProtokollBase.VALSEP + "ScreenCutter=false" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                    }
               }
            }
        }

        public eMode Mode
        {
            get
            {
                return m_Mode;
            }

            set
            {
                if ( m_Mode != value )
                {
                    m_Mode = value;
                    // Undefined has no case here, so setting it stores the value without sending
                    // anything.
                    switch ( m_Mode )
                    {
                        case eMode.Overlay:
                            m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeMode" + ProtokollBase.VALSEP + "Mode=Overlay" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                            break;

                        case eMode.Window:
                            // Window mode is queued only after the remote API's Pro check returns.
                            // If that call throws, no command is sent.
                            m_remoteAPI.ThrowExceptionIfNotProVersion();
                            m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeMode" + ProtokollBase.VALSEP + "Mode=Window" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                            break;

                        case eMode.MeasureFlexPreview:
                            // Requesting the preview mode always throws; that mode can only arrive
                            // through Update.
                            throw new System.Exception( "The measure flex instrument preview window can not be activated by the remote interface" );
                    }
                }
            }
        }

        public eAngleUnit AngleUnit
        {
            get
            {
                return m_AngleUnit;
            }

            set
            {
                if ( m_AngleUnit != value )
                {
                    m_AngleUnit = value;
                    // Undefined has no case, so it is stored without any command.
                    switch ( m_AngleUnit )
                    {
                        case eAngleUnit.Degree:
                            m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeAngleUnit" + ProtokollBase.VALSEP + "Unit=Degrees" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                            break;

                        case eAngleUnit.Radiant:
                            m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeAngleUnit" + ProtokollBase.VALSEP + "Unit=Radiant" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                            break;

                        case eAngleUnit.Gon:
                            m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeAngleUnit" + ProtokollBase.VALSEP + "Unit=Gon" + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                            break;
                    }
                }
            }
        }

        public Rectangle OverlayClipRect
        {
            get
            {
                return m_OverlayClipRect;
            }

            set
            {
                // Compares the four edges and sends them as edges. For example, X=10, Y=20,
                // Width=100, Height=50 goes out as Left=10, Top=20, Right=110, Bottom=70.
                if ( m_OverlayClipRect.Left != value.Left ||
                     m_OverlayClipRect.Top != value.Top ||
                     m_OverlayClipRect.Right != value.Right ||
                     m_OverlayClipRect.Bottom != value.Bottom )
                {
                    m_OverlayClipRect = value;
                    m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeOverlayClipRect" + ProtokollBase.VALSEP + "Left=" + m_OverlayClipRect.Left + ProtokollBase.VALSEP + "Top=" + m_OverlayClipRect.Top + ProtokollBase.VALSEP + "Right=" + m_OverlayClipRect.Right + ProtokollBase.VALSEP + "Bottom=" + m_OverlayClipRect.Bottom + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                }
            }
        }

        public enum eAdditionalInfoPosition
        {
            LeftTop,
            LeftBottom,
            RightTop,
            RightBottom
        }

        /// <summary>
        /// An equal value queues nothing; any other value is sent as it is, with no range applied
        /// here.
        /// </summary>
        public int InfoFontSizeScaleFactor
        {
            get
            {
                return m_InfoFontSizeScaleFactor;
            }

            set
            {
                if ( m_InfoFontSizeScaleFactor != value )
                {
                    m_InfoFontSizeScaleFactor = value;
                    m_remoteAPI.CollectDataForWelmeVan( "APPLICATION" + ProtokollBase.VALSEP + "Action=ChangeInfoFontSizeScaleFactor" + ProtokollBase.VALSEP + "Value=" + m_InfoFontSizeScaleFactor.ToString() + ProtokollBase.VALSEP + "CmdID=" + m_remoteAPI.GetNextCommandID() );
                }
            }
        }

        /// <summary>
        /// Returns the live outer list, not a copy. Edits through it change the local state but
        /// queue no command.
        /// </summary>
        public List<List<string>> AdditionalInfos
        {
            get
            {
                return m_AdditionalInfos;
            }

        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Sets defaults before any description is known: both taskbar icons and the main menu on,
        /// an empty clip rectangle, and Undefined version, mode and angle unit. Toolbar flags,
        /// offsets and zoom keep the language default of false or zero.
        /// </summary>
        public ApplicationData( IxveMexRemoteAPI remoteAPI )
        {
            m_remoteAPI               = remoteAPI;
            m_WelmeVanPathAndFilename  = "";
            m_VersionType             = eVersionType.Undefined;

            m_TaskbarRulerIconVisible = true;
            m_TaskbarCutterIconVisible= true;
            m_MainMenuActive              = true;

            m_OverlayClipRect         = new Rectangle( 0,0,0,0 );

            m_AngleUnit               = eAngleUnit.Undefined;
            m_Mode                    = eMode.Undefined;
            m_Filename                = "";
            m_WatchDirectoryActive    = false;
            m_WatchDirectory          = "";
            
            // One list per index that Update uses, 0 through 3.
            for ( int i=0; i<4; i++ )
            {
                m_AdditionalInfos.Add( new List<string>() );
            }
        }

        /// <summary>
        /// Applies a state description from the remote side. Every tag is optional; a field changes
        /// only when its tag is present, so a partial description leaves the rest untouched. Fields
        /// are written directly, bypassing the setters, so no command is echoed back.
        /// </summary>
        public void Update( string Description )
        {
            // The Property helpers search these '|'-separated entries by tag name.
            string[] Properties = Description.Split( '|' );

            // WelmeVan application path and filename
            if ( Property.HasTag( Properties, "ApplicationPathAndFilename" ) )
            {
                m_WelmeVanPathAndFilename = Property.GetString( Properties, "ApplicationPathAndFilename" );
            }

            // WelmeVan version info
            if ( Property.HasTag( Properties, "VersionInfo" ) )
            {
                string ErrorMsg = "";
                // The value is upper-cased before matching, so pro, Pro and PRO all give Pro.
                switch ( Property.Get( Properties, "VersionInfo", ref ErrorMsg ).ToUpper() )
                {
                    case "PRO":
                        m_VersionType = eVersionType.Pro;
                        break;

                    case "BASE":
                        m_VersionType = eVersionType.Base;
                        break;

                    // Any other text, including an unknown version, resets the value to Undefined.
                    case "BASEFORCOMMERCIALUSE":
                        m_VersionType = eVersionType.BaseForCommercialUse;
                        break;

                    default: // Undefined
                        m_VersionType = eVersionType.Undefined;
                        break;
                }
            }

            // WelmeVan icon in taskbar notification area
            if ( Property.HasTag( Properties, "TriangularRulerIcon" ) )
            {
                // Read straight into the field, so the setter's change check and command are
                // skipped.
                Property.Get( Properties, "TriangularRulerIcon", ref m_TaskbarRulerIconVisible );
            }
            if ( Property.HasTag( Properties, "ScreenCutterIcon" ) )
            {
                Property.Get( Properties, "ScreenCutterIcon", ref m_TaskbarCutterIconVisible );
            }

            // Main menu active
            if ( Property.HasTag( Properties, "MainMenuActive" ) )
            {
                Property.Get( Properties, "MainMenuActive", ref m_MainMenuActive );
            }
          
            // The rectangle is rebuilt if any one edge tag is present; edges without a tag keep
            // their current value.
            if ( Property.HasTag( Properties, "OverlayClipRectLeft" ) ||
                 Property.HasTag( Properties, "OverlayClipRectTop" ) ||
                 Property.HasTag( Properties, "OverlayClipRectRight" ) ||
                 Property.HasTag( Properties, "OverlayClipRectBottom" ) )
            {
                // Start from the current edges. For example, with Left 0, Top 0, Right 100, Bottom
                // 50 and only OverlayClipRectLeft=20 received, the result is X=20, Width=80, and
                // Top, Right and Bottom are unchanged.
                int left   = m_OverlayClipRect.Left;
                int top    = m_OverlayClipRect.Top;
                int right  = m_OverlayClipRect.Right;
                int bottom = m_OverlayClipRect.Bottom;

                if ( Property.HasTag(Properties,"OverlayClipRectLeft") )
                {
                    Property.Get( Properties, "OverlayClipRectLeft", ref left );
                }
                    
                if ( Property.HasTag(Properties,"OverlayClipRectTop") )
                {
                    Property.Get( Properties, "OverlayClipRectTop", ref top );
                }

                if ( Property.HasTag(Properties,"OverlayClipRectRight") )
                {
                    Property.Get( Properties, "OverlayClipRectRight", ref right );
                }

                if ( Property.HasTag(Properties,"OverlayClipRectBottom") )
                {
                    Property.Get( Properties, "OverlayClipRectBottom", ref bottom );
                }

                // Rectangle takes width and height, so both are derived from the edges: width =
                // right - left, height = bottom - top.
                m_OverlayClipRect = new Rectangle( left, top, right-left, bottom-top );
            }
          
            // Mode (overlay or window)
            if ( Property.HasTag( Properties, "Mode" ) )
            {
                string ErrorMsg = "";

                // Upper-cased like the version, so matching ignores case. Any text not listed here
                // resets the mode to Undefined.
                switch ( Property.Get( Properties, "Mode", ref ErrorMsg ).ToUpper() )
                {
                    case "OVERLAY":
                        m_Mode = eMode.Overlay;
                        break;
                    
                    case "WINDOW":
                        m_Mode = eMode.Window;
                        break;
                    
                    case "MEASUREFLEXPREVIEW":
                        m_Mode = eMode.MeasureFlexPreview;
                        break;

                    default: // Undefined
                        m_Mode = eMode.Undefined;
                        break;
                }
            }

            // Angle mode
            if ( Property.HasTag( Properties, "AngleMode" ) )
            {
                string ErrorMsg = "";

                // Expects DEGREES, the same spelling the setter sends as Unit=Degrees. Unknown
                // text gives Undefined.
                switch ( Property.Get( Properties, "AngleMode", ref ErrorMsg ).ToUpper() )
                {
                    case "DEGREES":
                        m_AngleUnit = eAngleUnit.Degree;
                        break;

                    case "RADIANT":
                        m_AngleUnit = eAngleUnit.Radiant;
                        break;

                    case "GON":
                        m_AngleUnit = eAngleUnit.Gon;
                        break;

                    default: // Undefined
                        m_AngleUnit = eAngleUnit.Undefined;
                        break;
                }
            }

            // Filename
            if ( Property.HasTag( Properties, "Filename" ) )
            {
                // Read by ref straight into the field that the read-only Filename property
                // returns.
                Property.Get( Properties, "Filename", ref m_Filename );
            }

            // Offset X
            if ( Property.HasTag( Properties, "OffsetX" ) )
            {
                Property.Get( Properties, "OffsetX", ref m_OffsetX );
            }

            // Offset Y
            if ( Property.HasTag( Properties, "OffsetY" ) )
            {
                Property.Get( Properties, "OffsetY", ref m_OffsetY );
            }

            // Zoom
            if ( Property.HasTag( Properties, "Zoom" ) )
            {
                Property.Get( Properties, "Zoom", ref m_Zoom );
            }

            // Watch directory active
            if ( Property.HasTag( Properties, "WatchDirectoryActive" ) )
            {
                Property.Get( Properties, "WatchDirectoryActive", ref m_WatchDirectoryActive );
            }

            // Watch directory
            if ( Property.HasTag( Properties, "WatchDirectory" ) )
            {
                // The only place the watch directory path is set.
                Property.Get( Properties, "WatchDirectory", ref m_WatchDirectory );
            }
            // Active measure flex instruments
            if ( Property.HasTag( Properties, "ActiveMeasureFlexInstruments" ) )
            {
                // Replaces the list text without going through the setter, so no
                // ChangeActiveMeasureFlexInstrumentList is sent.
                Property.Get( Properties, "ActiveMeasureFlexInstruments", ref m_ActiveMeasureFlexInstruments );
            }

            // Windows toolbar control
            if ( Property.HasTag( Properties, "WindowMeasureInstrumentToolBarVisible" ) )
            {
                // The four window flags are read directly, bypassing their setters' ChangeToolbar
                // commands.
                Property.Get( Properties, "WindowMeasureInstrumentToolBarVisible", ref m_WindowMeasureInstrumentToolBarVisible );
            }
            if ( Property.HasTag( Properties, "WindowDataSourceToolBarVisible" ) )
            {
                Property.Get( Properties, "WindowDataSourceToolBarVisible", ref m_WindowDataSourceToolBarVisible );
            }
            if ( Property.HasTag( Properties, "WindowStatusBarVisible" ) )
            {
                Property.Get( Properties, "WindowStatusBarVisible", ref m_WindowStatusBarVisible );
            }
            if ( Property.HasTag( Properties, "WindowMainMenuVisible" ) )
            {
                Property.Get( Properties, "WindowMainMenuVisible", ref m_WindowMainMenuVisible );
            }

            // Additional toolbar area
            for ( int a=1; a<3; a++ )
            {
                for ( int p=1; p<3; p++ )
                {
                    List<string> AddInfos = null;

                    switch ( a )
                    {
                        case 1:
                            switch ( p )
                            {
                                case 1:
                                    AddInfos = m_AdditionalInfos[0];
                                    break;

                                case 2:
                                    AddInfos = m_AdditionalInfos[1];
                                    break;
                            }
                            break;

                        case 2:
                            switch ( p )
                            {
                                case 1:
                                    AddInfos = m_AdditionalInfos[2];
                                    break;

                                case 2:
                                    AddInfos = m_AdditionalInfos[3];
                                    break;
                            }
                            break;
                    }

                    // An area is changed only when its count tag is present; otherwise its list
                    // keeps both its length and its text.
                    if ( Property.HasTag( Properties, "AdditionalInfosCount_" + a.ToString() + "_" + p.ToString() ) )
                    {
                        int count = Property.GetInt( Properties, "AdditionalInfosCount_" + a.ToString() + "_" + p.ToString() );
                        // Resize to exactly count by padding with empty strings or dropping
                        // entries from the end. A list of 5 with count 3 keeps its first 3
                        // entries; with count 7 it gains 2 empty ones.
                        while ( AddInfos.Count < count )
                        {
                            AddInfos.Add( "" );
                        }
                        while ( AddInfos.Count > count )
                        {
                            AddInfos.RemoveAt( AddInfos.Count-1 );
                        }

                        // Entry numbers in the tags are 1-based and map to index n-1. An entry
                        // without its own tag keeps its previous text, or stays empty if it was
                        // just added.
                        for ( int n=1; n<count+1; n++ )
                        {
                            if ( Property.HasTag( Properties, "AdditionalInfos_" + a.ToString() + "_" + p.ToString() + "_" + n.ToString() ) )
                            {
                                string Text = Property.GetString( Properties, "AdditionalInfos_" + a.ToString() + "_" + p.ToString() + "_" + n.ToString() );
                                AddInfos[n-1] = Text;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether an executable for the edition exists in the running program's directory
        /// or its parent. Base and BaseForCommercialUse share one file name, and Pro accepts either
        /// the full or the demo file.
        /// </summary>
        public bool WelmeVanApplicationAvailable( eVersionType versionType )
        {
            switch ( versionType )
            {
                case eVersionType.Base:
                case eVersionType.BaseForCommercialUse:
                    if ( File.Exists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\TELDAFEN-Ruler.exe" ) ||
                         File.Exists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\..\\TELDAFEN-Ruler.exe" ) )
                    {
                        return true;
                    }
                    break;

                case eVersionType.Pro:
                    if ( File.Exists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\TELDAFEN-RulerPro.exe" ) ||
                         File.Exists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\..\\TELDAFEN-RulerPro.exe" ) ||
                         File.Exists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\TELDAFEN-RulerPro.Demo.exe" ) ||
                         File.Exists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\..\\TELDAFEN-RulerPro.Demo.exe" ) )
                    {
                        return true;
                    }
                    break;

                case eVersionType.Undefined:
                    // Undefined recurses once for each of Base and Pro. BaseForCommercialUse needs
                    // no separate check because it uses the Base file.
                    return ( WelmeVanApplicationAvailable( eVersionType.Base) || WelmeVanApplicationAvailable( eVersionType.Pro ) );
            }
            // Reached when no candidate file was found for the edition.
            return false;
        }

        /// <summary>
        /// Launches the first existing executable for the requested edition and returns that
        /// edition, or Undefined if nothing started. With Undefined it tries Base and then Pro and
        /// returns whichever started, so it never reports BaseForCommercialUse there.
        /// </summary>
        public eVersionType StartWelmeVanApplication( eVersionType versionType )
        {
            if ( versionType == eVersionType.Undefined )
            {
                if ( StartWelmeVanApplication( eVersionType.Base ) == eVersionType.Base )
                {
                    return eVersionType.Base;
                }
                else
                {
                    if ( StartWelmeVanApplication( eVersionType.Pro ) == eVersionType.Pro )
                    {
                        return eVersionType.Pro;
                    }
                    else
                    {
                        return eVersionType.Undefined;
                    }
                }

            }

            // An edition with no file returns Undefined without attempting any start.
            if ( WelmeVanApplicationAvailable( versionType ) )
            { 
                switch ( versionType )
                {
                    case eVersionType.Base:
                    case eVersionType.BaseForCommercialUse:
                        // Tried in a fixed order, program directory before parent directory; the
                        // first start that succeeds returns.
                        if ( StartApplicationIfExists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\TELDAFEN-Ruler.exe" ) )
                        {
                            return versionType;
                        }
                        if ( StartApplicationIfExists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\..\\TELDAFEN-Ruler.exe" ) )
                        {
                            return versionType;
                        }
                        break;

                    case eVersionType.Pro:
                        // For Pro the full executable is tried before the demo, the program
                        // directory before the parent, in the order below.
                        if ( StartApplicationIfExists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\TELDAFEN-RulerPro.exe" ) )
                        {
                            return versionType;
                        }
                        if ( StartApplicationIfExists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\..\\TELDAFEN-RulerPro.exe" ) )
                        {
                            return versionType;
                        }
                        if ( StartApplicationIfExists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\TELDAFEN-RulerPro.Demo.exe" ) )
                        {
                            return versionType;
                        }
                        if ( StartApplicationIfExists( Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) + "\\..\\TELDAFEN-RulerPro.Demo.exe" ) )
                        {
                            return versionType;
                        }
                        break;
                }
            }
            return eVersionType.Undefined;
        }


        /// <summary>
        /// Returns true once Process.Start has been called and false when the file does not exist.
        /// An exception thrown by Start reaches the caller.
        /// </summary>
        private bool StartApplicationIfExists( string applicationPath )
        {
            if ( File.Exists( applicationPath ) )
            {
                Process proc = new Process();
                proc.StartInfo.FileName = applicationPath;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName( applicationPath ); // reduce wrong messages cause of commandline-params
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();
                // The tool runs on; only this process's handle to it is released.
                proc.Dispose();
                return true;
            }
            return false;
        }

        #endregion
    }
}
