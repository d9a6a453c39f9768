using System;
using System.Windows.Forms;
using FenveNix.IxveMex;

namespace MB_RulerPro_remote_API_Demo
{
    /// <summary>
    /// Main window of the demo: lists what the library sees, starts the step by step line on
    /// Ctrl+Shift+X and keeps the dynamic circle (or triangle) on the markers A, B and C.
    /// </summary>
    class MainForm : Form
    {
        private const int WM_HOTKEY = 0x0312;

        #region members
        IxveMexRemoteAPI m_remoteAPI;
        HotkeyExample m_HotkeyExample;
        DynamicCircleByMarkers m_DynamicCircle;
        ListBox m_MeasureInstruments;
        #endregion

        #region constructor
        public MainForm()
        {
            Text = "remote API demo";
            m_MeasureInstruments = new ListBox();
            m_MeasureInstruments.Dock = DockStyle.Fill;
            Controls.Add(m_MeasureInstruments);

            m_remoteAPI = new IxveMexRemoteAPI();
            m_DynamicCircle = new DynamicCircleByMarkers(m_remoteAPI, "A", "B", "C");
            m_remoteAPI.DataUpdated += new IxveMexRemoteAPI.DataUpdatedHandler(m_remoteAPI_DataUpdated);
        }
        #endregion

        #region window
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            m_HotkeyExample = new HotkeyExample(this, m_remoteAPI);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // the hotkey is unregistered with the handle it was registered with
            m_HotkeyExample.Dispose();
            m_remoteAPI.Dispose();
            base.OnFormClosing(e);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
                m_HotkeyExample.HandleHotKey((int)m.WParam);
            else
                base.WndProc(ref m);
        }
        #endregion

        #region remote API events
        private void m_remoteAPI_DataUpdated()
        {
            m_DynamicCircle.Update();

            m_MeasureInstruments.BeginUpdate();
            m_MeasureInstruments.Items.Clear();
            for (int i = 0; i < m_remoteAPI.MeasureInstrumentCount(); i++)
                m_MeasureInstruments.Items.Add(m_remoteAPI.MeasureInstrument(i).ToString());
            m_MeasureInstruments.EndUpdate();
        }
        #endregion
    }
}
