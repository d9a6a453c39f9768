/*
 * Registers Ctrl+Shift+X as a system-wide hotkey on a form's window handle through Win32
 * RegisterHotKey. When the owner passes the id of a pressed hotkey to HandleHotKey, a matching id
 * starts step-by-step definition of a single line. Dispose removes the registration again.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using FenveNix.IxveMex;

namespace MB_RulerPro_remote_API_Demo
{
    class HotkeyExample : IDisposable
    {
        IxveMexRemoteAPI m_remoteAPI;
        Form m_ParentWindow;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        // the modifiers values for RegisterHotKey, please look at http://msdn.microsoft.com/en-us/library/ms646309(VS.85).aspx
        private const int MOD_CONTROL = 0x0002; 
        /// <summary>
        /// The two flags are combined with a bitwise OR when registering, so both keys must be
        /// held.
        /// </summary>
        private const int MOD_SHIFT = 0x0004; 

        // unique Ids special for hot keys and our plugin
        private const int CmdID_MeasureLine = 1; 

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="parentWindow">our plugin parent window</param>
        public HotkeyExample(Form parentWindow, IxveMexRemoteAPI remoteapi)
        {
            m_remoteAPI = remoteapi;
            m_ParentWindow = parentWindow;

            // Registration fails when another program already holds the same key combination; the
            // exception then stops construction.
            if (!RegisterHotKey(m_ParentWindow.Handle,
                                CmdID_MeasureLine,
                                MOD_CONTROL | MOD_SHIFT,       // Control-Shift
                                (int)Keys.X))                  // X
                throw new Exception("Unable to register hotkey - already used by other application. Please change hotkey.");
        }

        public bool HandleHotKey(int CommandID)
        {
            switch (CommandID)
            {
                case CmdID_MeasureLine:
                    // Adding the current tick count to the ExtID gives each new line its own
                    // ExtID.
                    FenveNix.IxveMex.MeasureInstruments.MeasureInstrument.StartSinglePointDefinitionMode(m_remoteAPI, 
                        FenveNix.IxveMex.MeasureInstruments.MeasureInstrument.eType.SingleLine,
                        "Hotkey: Step by Step", 
                        "ExtID4" + DateTime.Now.Ticks.ToString());
                    return true;    
            }
            // False tells the caller that the id does not belong to this class.
            return false;
        }


        public void Dispose()
        {
            // Uses the same handle and id that were passed to RegisterHotKey.
            UnregisterHotKey(m_ParentWindow.Handle, CmdID_MeasureLine);
        }
    }
}
