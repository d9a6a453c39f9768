/*
 * Holds the application-wide settings of the remote side: display mode, angle unit, file name,
 * view offsets, zoom and a watched directory. Changing Mode through its setter queues a command
 * through the remote API, while every other setter only stores the value locally. Update is the
 * inbound path: it splits a pipe-separated description and copies each tag that is present
 * straight into the fields. Because it writes the fields rather than the properties, applying
 * received data never sends a command back.
 */
using System;
using System.Windows.Forms;

namespace FenveNix.IxveMex
{
    public class ApplicationData
    {
        /// <summary>
        /// Remote API used only by the Mode setter, to queue a command and draw the next command
        /// ID.
        /// </summary>
        private IxveMexRemoteAPI m_remoteAPI;

        /// <summary>
        /// Undefined is the state before any mode has been received or set.
        /// </summary>
        public enum eMode { Undefined, Overlay, Window };

        public enum eAngleUnit { Undefined, Degree, Radiant };

        private eMode m_Mode;
        private eAngleUnit m_AngleUnit;
        private string m_Filename;
        private double m_OffsetX;
        private double m_OffsetY;
        private int m_Zoom;
        private bool m_WatchDirectoryActive;
        private string m_WatchDirectory;

        /// <summary>
        /// OffsetX, OffsetY and Zoom are not set here, so they start at 0 until Update or a setter
        /// changes them.
        /// </summary>
        public ApplicationData(IxveMexRemoteAPI remoteAPI)
        {
            m_remoteAPI = remoteAPI;
            m_AngleUnit = eAngleUnit.Undefined;
            m_Mode = eMode.Undefined;
            m_Filename = "";
            m_WatchDirectoryActive = false;
            m_WatchDirectory = "";
        }

        public eMode Mode
        {
            get
            {
                return m_Mode;
            }
            set
            {
                // Assigning the current mode again is a no-op and sends no command.
                if (m_Mode != value)
                {
                    m_Mode = value;
                    // Setting Undefined stores the value but falls through the switch, so no
                    // command is queued for it.
                    switch (m_Mode)
                    {
                        case eMode.Overlay:
                            // With a next command ID of 7, for example, this queues
                            // "APPLICATION|Action=ChangeMode|Mode=Overlay|CmdID=7".
                            m_remoteAPI.CollectDataForWelmeVan("APPLICATION|Action=ChangeMode|Mode=Overlay|CmdID=" + m_remoteAPI.GetNextCommandID().ToString());
                            break;
                        case eMode.Window:
                            m_remoteAPI.CollectDataForWelmeVan("APPLICATION|Action=ChangeMode|Mode=Window|CmdID=" + m_remoteAPI.GetNextCommandID().ToString());
                            break;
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
                m_AngleUnit = value;
            }
        }

        public string Filename
        {
            get
            {
                return m_Filename;
            }
            set
            {
                m_Filename = value;
            }
        }

        public double OffsetX
        {
            get
            {
                return m_OffsetX;
            }
            set
            {
                m_OffsetX = value;
            }
        }

        public double OffsetY
        {
            get
            {
                return m_OffsetY;
            }
            set
            {
                m_OffsetY = value;
            }
        }

        public int Zoom
        {
            get
            {
                return m_Zoom;
            }
            set
            {
                m_Zoom = value;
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
                m_WatchDirectoryActive = value;
            }
        }

        public string WatchDirectory
        {
            get
            {
                return m_WatchDirectory;
            }
            set
            {
                m_WatchDirectory = value;
            }
        }

        /// <summary>
        /// Each tag is applied only if it is present, so a description carrying just "Zoom" leaves
        /// every other setting unchanged.
        /// </summary>
        public void Update(string Description)
        {
            string[] Text = Description.Split('|');         //split description
            string val = "";
            if (Property.HasTag(Text, "Mode"))
            {
                // The value is upper-cased before matching, so "overlay" and "Overlay" both give
                // Overlay; any other text resets the mode to Undefined.
                switch (Property.Get(Text, "Mode", ref val).ToUpper())
                {
                    case "OVERLAY":
                        m_Mode = eMode.Overlay;
                        break;
                    case "WINDOW":
                        m_Mode = eMode.Window;
                        break;
                    default:
                        m_Mode = eMode.Undefined;
                        break;
                }
            }

            if (Property.HasTag(Text, "AngleMode"))
            {
                switch (Property.Get(Text, "AngleMode", ref val).ToUpper())
                {
                    // The degree value must read "DEGREES", with an S; "DEGREE" falls to the
                    // default and sets Undefined.
                    case "DEGREES":
                        m_AngleUnit = eAngleUnit.Degree;
                        break;
                    case "RADIANT":
                        m_AngleUnit = eAngleUnit.Radiant;
                        break;
                    default:
                        m_AngleUnit = eAngleUnit.Undefined;
                        break;
                }
            }

            // These tags are read by reference straight into the backing fields, which skips any
            // logic in the property setters.
            if (Property.HasTag(Text, "Filename"))
                Property.Get(Text, "Filename", ref m_Filename);
            if (Property.HasTag(Text, "OffsetX"))
                Property.Get(Text, "OffsetX", ref m_OffsetX);
            if (Property.HasTag(Text, "OffsetY"))
                Property.Get(Text, "OffsetY", ref m_OffsetY);
            if (Property.HasTag(Text, "Zoom"))
                Property.Get(Text, "Zoom", ref m_Zoom);
            if (Property.HasTag(Text, "WatchDirectoryActive"))
                Property.Get(Text, "WatchDirectoryActive", ref m_WatchDirectoryActive);
            if (Property.HasTag(Text, "WatchDirectory"))
                Property.Get(Text, "WatchDirectory", ref m_WatchDirectory);
        }
    }
}
