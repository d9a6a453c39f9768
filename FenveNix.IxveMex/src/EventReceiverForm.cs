/*
 * A hidden form that links the IxveMex remote API with another application's window, found once
 * per second by window class and title. When a newly found window answers a version query with 1,
 * the form registers its own handle there as the receiver and asks the remote API to update its
 * data. Later notifications from that window arrive as custom messages, and each one triggers a
 * debounced, retried data read. The two internal methods post notifications back to the registered
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenveNix.IxveMex
{
    public partial class EventReceiverForm : Form
    {
        private const int WM_USER_WELMEVAN = 4025;
        private const int WELMEVAN_CHECK_API_VERSION = 1;
        private const int WELMEVAN_SET_RECEIVER = 2;
        private const int EVENTRECEIVER_CHECK_RECEIVER_WINDOW = 2;
        private const int EVENTRECEIVER_DATA_READY = 10;
        private const int EVENTRECEIVER_NEW_DATA_ACCESS = 11;
        private const int EVENTRECEIVER_CLEAR_DATA = 12;
        private const int EVENTRECEIVER_FEEDBACK = 13;

        private IxveMexRemoteAPI m_remoteAPI = null;
        private int m_WelmeVanWindowHandle = 0;
        public int WelmeVanWindowHandle
        { get { return m_WelmeVanWindowHandle; } }
        /// <summary>
        /// Queue of received strings, oldest first; GetReceivedData and the send timer both remove
        /// from the front.
        /// </summary>
        private List<string> m_ReceivedData = null;
        
        public EventReceiverForm(IxveMexRemoteAPI remoteAPI)
        {
            InitializeComponent();
            m_remoteAPI = remoteAPI;
            m_ReceivedData = new List<string>(5);
       
            CheckIxveMex();
            CheckIxveMexTimer.Enabled = true;
        }

        private void EventReceiverForm_Load(object sender, EventArgs e)
        {
            // Moves the window far off-screen, so it stays out of sight while its handle still
            // receives messages.
            Left = -10000;
            Top = -10000;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_USER_WELMEVAN)
            {
                // WParam carries the command code; codes not listed here are ignored, and other
                // message ids go to the base handler.
                switch (m.WParam.ToInt32())
                {
                    case EVENTRECEIVER_CHECK_RECEIVER_WINDOW:  
                        m.Result = Handle;
                        break;
                    case EVENTRECEIVER_CLEAR_DATA:
                        m_remoteAPI.ClearDataForWelmeVan();
                        break;
                    case EVENTRECEIVER_NEW_DATA_ACCESS:
                        // Turning the timer off and on restarts the 20 ms wait, so a burst of
                        // notifications produces a single read 20 ms after the last one.
                        ReadNewDataDelayTimer.Enabled = false;
                        ReadNewDataDelayTimer.Enabled = true;
                        break;
                }
            }
            else base.WndProc(ref m);
  
        }

        private void CheckIxveMex()
        {
            int wnd = WinAPI.Win32.FindWindow("TWelmeVanForm", "MB-Ruler");

            // Runs only when the found handle differs from the stored one. A vanished window
            // resets the handle to 0, so a reappearing window is registered again. A window that
            // answers with another version leaves the handle unchanged, so it is queried again on
            // the next tick.
            if (m_WelmeVanWindowHandle != wnd)
            {
                if (wnd != 0)
                {
                    int ver = WinAPI.Win32.SendMessage(wnd, WM_USER_WELMEVAN, WELMEVAN_CHECK_API_VERSION, 500);
                    if (ver == 1) // only API version 1 at the moment
                    {
                        WinAPI.Win32.SendMessage(wnd, WM_USER_WELMEVAN, WELMEVAN_SET_RECEIVER, Handle.ToInt32());
                        m_WelmeVanWindowHandle = wnd;
                        m_remoteAPI.UpdateIxveMexData();
                    }
                }
                else m_WelmeVanWindowHandle = 0;
            }
        }

        /// <summary>
        /// Returns an empty string when the queue is empty.
        /// </summary>
        public string GetReceivedData()
        {
            string str = "";
            if (m_ReceivedData.Count > 0)
            {
                str = m_ReceivedData[0];
                m_ReceivedData.RemoveAt(0);
            }
            return str;
        }

        // WelmeVan notification

        private void CheckIxveMexTimer_Tick(object sender, EventArgs e)
        {
            // Restarting the timer after the check makes the next second count from the end of
            // this check.
            CheckIxveMexTimer.Enabled = false;
            CheckIxveMex();
            CheckIxveMexTimer.Enabled = true;
        }

        private void SendReceivedDatatimer_Tick(object sender, EventArgs e)
        {
            // The break makes this loop run at most once, so each tick passes only the oldest
            // string to ReceiveString.
            while (m_ReceivedData.Count > 0)
            {
                m_remoteAPI.ReceiveString(m_ReceivedData[0]);
                lock (this)
                {
                    try { m_ReceivedData.RemoveAt(0); }
                    catch { }
                }
                break;
            }
        }

        private void ReadNewDataDelayTimer_Tick(object sender, EventArgs e)
        {
            ReadNewDataDelayTimer.Enabled = false;
            // If the update fails, the delay timer is re-armed, so the read is retried every 20 ms
            // until it succeeds.
            if (m_remoteAPI.UpdateIxveMexData())
                SendReceivedDatatimer.Enabled = true;
            else
                ReadNewDataDelayTimer.Enabled = true;
        }

        // remote WelmeVan notification

        internal void InformRemoteDataAvailable()
        {
            // Nothing is posted until a window is registered; PostMessage returns without waiting
            // for that window.
            if (m_WelmeVanWindowHandle != 0)
                WinAPI.Win32.PostMessage(m_WelmeVanWindowHandle, WM_USER_WELMEVAN, EVENTRECEIVER_DATA_READY, 0);
        }

        internal void InformRemoteFeedbackDataHandled()
        {
            if (m_WelmeVanWindowHandle != 0)
                WinAPI.Win32.PostMessage(m_WelmeVanWindowHandle, WM_USER_WELMEVAN, EVENTRECEIVER_FEEDBACK, 0);
        }
    }
}
