/*
 * Connects a client to the other application through two named shared-memory mappings and an
 * EventReceiverForm. UpdateIxveMexData reads the out mapping, splits it into carriage-return
 * separated lines, routes each by prefix to the application data, scale, instrument list or
 * overlay list, drops entries that no line refreshed, and raises DataUpdated. Lines containing
 * |Mode=error| go to FeedbackError instead. Outgoing text is batched by CollectDataForWelmeVan,
 * flushed 100 ms after the last call or once over 60000 characters, written zero-terminated into
 * the in mapping and signalled through the receiver form.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using WinAPI; 


using FenveNix.IxveMex;
using FenveNix.IxveMex.MeasureInstruments;
using FenveNix.IxveMex.OverlayObjects;
using FenveNix.IxveMex.Application;
using FenveNix.IxveMex.Scales;


namespace FenveNix.IxveMex
{
    /// <summary>
    /// Thrown by ThrowExceptionIfNotProVersion, for example when a CircleDiameter is constructed
    /// outside the Pro version.
    /// </summary>
    public class FeatureOnlyInProVersionException : System.Exception
    {
        public FeatureOnlyInProVersionException(string Message)
            : base(Message)
        {
        }
    }
}

namespace FenveNix.IxveMex
{
    /// <summary>
    /// COM entry point: a client creates this object, reads the tool's state from the
    /// "TELDAFEN-RulerPro-OutData" mapping and sends commands through "TELDAFEN-RulerPro-InData".
    /// </summary>
    [ComVisible(true)]
    [ProgId("TELDAFEN-RulerPro RI")]
    [Guid("340C5782-8579-11E0-834A-B9FD4824019B")]
    public class IxveMexRemoteAPI: IDisposable
    {

        #region Events
        public delegate void DataUpdatedHandler();
        /// <summary>
        /// Raised once per successful read, after stale instruments and overlays have been removed.
        /// </summary>
        public event DataUpdatedHandler DataUpdated;

        public delegate void FeedbackErrorHandler(string ErrorMessage);
        /// <summary>
        /// Receives the whole line that contained |Mode=error|; that line is not parsed.
        /// </summary>
        public event FeedbackErrorHandler FeedbackError;
        #endregion


        #region Fields
        private Application.ApplicationData m_ApplicationData;
        private Application.ApplicationCommands m_ApplicationCommands;
        private MeasureInstrumentList m_MeasureInstrumentList;
        private OverlayObjectList m_OverlayObjectList;
        private Scale m_Scale;

        /// <summary>
        /// Starts at 0, so the first GetNextCommandID call returns 1, the next 2.
        /// </summary>
        private int m_NextCommandID;
        private Timer m_DelayedUpdateTimer;
        private EventReceiverForm m_EventReceiverForm;

        /// <summary>
        /// Pending outgoing text, with entries joined by carriage return, until the timer or the
        /// size limit flushes it.
        /// </summary>
        private String m_CollectData = "";
        #endregion


        #region Properties
        public Application.ApplicationData.eVersionType VersionType
        {
            get {return m_ApplicationData.VersionType;}
        }

        internal EventReceiverForm EventReceiverForm
        {
            get {return m_EventReceiverForm;}
        }
        #endregion


        #region Constructor
        /// <summary>
        /// The lists are created before UpdateIxveMexData runs so that incoming lines have
        /// somewhere to go; if the mapping is absent that first read just returns false.
        /// </summary>
        public IxveMexRemoteAPI()
        {
            m_ApplicationData = new Application.ApplicationData(this);
            m_ApplicationCommands  = new Application.ApplicationCommands(this);
            m_MeasureInstrumentList = new MeasureInstrumentList(this);
            m_OverlayObjectList = new OverlayObjectList(this);
            m_Scale = new Scale(this);

            m_EventReceiverForm = new EventReceiverForm(this);
            m_NextCommandID = 0;
            m_DelayedUpdateTimer = new System.Windows.Forms.Timer();
            m_DelayedUpdateTimer.Interval = 100;
            m_DelayedUpdateTimer.Enabled = false;
            m_DelayedUpdateTimer.Tick += new EventHandler(m_DelayedUpdateTimer_Tick);

            UpdateIxveMexData();
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            // Ends the batching timer and the hidden receiver window with its timers.
            m_DelayedUpdateTimer.Dispose();
            m_EventReceiverForm.Dispose();
        }
        #endregion


        #region Methods
        public bool IxveMexRunning()
        {
            // A nonzero handle in the receiver form is taken to mean the other application is
            // present.
            return (m_EventReceiverForm.WelmeVanWindowHandle != 0);
        }
        
        private void m_DelayedUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first ensures each batch is written once; clearing the buffer
            // afterwards starts the next batch empty.
            m_DelayedUpdateTimer.Enabled = false;
            WriteDataForWelmeVan(m_CollectData);
            m_CollectData = "";
        }

        public void ThrowExceptionIfNotProVersion()
        {
            if (VersionType != Application.ApplicationData.eVersionType.Pro)
            {
                throw new FeatureOnlyInProVersionException("function only available in PRO version");
            }
        }

        public int GetNextCommandID()
        {
            m_NextCommandID++;
            return m_NextCommandID;
        }

        public void ReceiveString(String message)
        {
            if (message.Length == 0)
            {
                return;
            }
            try
            {
                // Prefixes are compared in upper case, so matching ignores case; each test is
                // independent and a line can match more than one.
                if (message.ToUpper().StartsWith("MEASUREINSTRUMENT|"))
                {
                    m_MeasureInstrumentList.Update(message);
                }

                if (message.ToUpper().StartsWith("SCALE|"))
                {
                    m_Scale.Update(message);
                }

                if (message.ToUpper().StartsWith("APPLICATION|"))
                {
                    m_ApplicationData.Update(message);
                }

                if (message.ToUpper().StartsWith("OVERLAYOBJECT"))
                {
                    m_OverlayObjectList.Update(message);
                }
            }
            catch
            {
            }
        }

        public int MeasureInstrumentCount()
        {
            return m_MeasureInstrumentList.Count();
        }


        public MeasureInstrument MeasureInstrument(int ID)
        {
            // An index outside 0..Count-1 yields null rather than an exception.
            if ((ID >= 0) && (ID < m_MeasureInstrumentList.Count()))
            {
                return m_MeasureInstrumentList[ID];
            }
            return null;
        }

        public MeasureInstrument GetMeasureInstrumentByExtID(String ExtID)
        {
            return m_MeasureInstrumentList.MeasureInstrumentByExtID(ExtID);
        }


        public int OverlayObjectCount()
        {
            return m_OverlayObjectList.Count();
        }

        public OverlayObject OverlayObject(int ID)
        {
            if ((ID >= 0) && (ID < m_OverlayObjectList.Count()))
            {
                return m_OverlayObjectList[ID];
            }
            return null;
        }

        public OverlayObject GetOverlayObjectByExtID(String ExtID)
        {
            return m_OverlayObjectList.OverlayObjectByExtID(ExtID);
        }

        public Scale Scale()
        {
            return m_Scale;
        }

        public Application.ApplicationData ApplicationData()
        {
            return m_ApplicationData;
        }

        public Application.ApplicationCommands Command()
        {
            return m_ApplicationCommands;
        }

        /// <summary>
        /// First half of a mark-and-sweep: everything is marked stale, the parsed lines mark what
        /// they refresh, and DeleteIfNotUpdated removes the rest.
        /// </summary>
        private void ResetUpdateFlag()
        {
            for (int i=0; i < m_MeasureInstrumentList.Count(); i++)
            {
                m_MeasureInstrumentList[i].Updated = false;
            }
            for (int i = 0; i < m_OverlayObjectList.Count(); i++)
            {
                m_OverlayObjectList[i].Updated = false;
            }
        }

        private void DeleteIfNotUpdated()
        {
            // Walks backwards so a removal does not shift entries not yet visited; with three
            // entries where 0 and 2 are stale, 2 goes first, then 0.
            for (int i = m_MeasureInstrumentList.Count() - 1; i >= 0; i--)
            {
                if (!m_MeasureInstrumentList[i].Updated)
                {
                    m_MeasureInstrumentList.Delete(i);
                }
            }
            for (int i = m_OverlayObjectList.Count() - 1; i >= 0; i--)
            {
                if (!m_OverlayObjectList[i].Updated)
                {
                    m_OverlayObjectList.Delete(i);
                }
            }
        }

        public bool UpdateIxveMexData()
        {
            IntPtr hMapFile = IntPtr.Zero;
            IntPtr pBuf = IntPtr.Zero;
            String txt;

            try
            {
                // Memory Mapped File open
                hMapFile = MMF.OpenFileMapping((uint)MMF.FileMapAccess.FileMapRead, false, "TELDAFEN-RulerPro-OutData");
                if (hMapFile == IntPtr.Zero)
                {
                    Console.WriteLine(@"memory mapped file ""TELDAFEN-RulerPro-OutData"" not available");
                    return false;
                }

                // alle Instrumente werden als noch nicht vom RulerPro aktualisiert (im Schritt DeleteIfNotUpdated geloescht) markiert
                ResetUpdateFlag();
                
                pBuf = MMF.MapViewOfFile(hMapFile, MMF.FileMapAccess.FileMapRead, 0, 0, 0);
                // The string ends at the first zero byte in the view.
                txt = Marshal.PtrToStringAnsi(pBuf);
                
                // Text without the <EndOfData> marker counts as incomplete and nothing is parsed
                // or deleted.
                if (txt.IndexOf(@"<EndOfData>") == -1)
                {
                    return false;
                }
                // Lines are separated by carriage return (char 13), the same separator
                // CollectDataForWelmeVan uses.
                String[] parts = txt.Split(Convert.ToChar(13));
                for (int i = 0; i < parts.Length; i++)
                {
                    if (parts[i].IndexOf(@"|Mode=error|") > -1)
                    {
                        if (FeedbackError != null)
                        {
                            FeedbackError(parts[i]);
                        }                    
                    }
                    else
                    {
                        ReceiveString(parts[i]);
                    }
                }

                DeleteIfNotUpdated();

                if (DataUpdated != null)
                {
                    DataUpdated();
                }

                if (m_EventReceiverForm != null)
                {
                    // Tells the other side that its output has been consumed.
                    m_EventReceiverForm.InformRemoteFeedbackDataHandled();
                }
            }
            catch (Exception ex)
            { 
                Console.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                // The text is copied out: the view and the mapping are released on every path.
                MMF.UnmapViewOfFile(pBuf);
                MMF.CloseHandle(hMapFile);
            }
            return true;
        }

        private bool MethodReceiveStringInCallStack()
        {
            // Any frame whose method is named ReceiveString counts, whatever its class.
            StackTrace CallStack = new StackTrace();
            StackFrame[] Frames = CallStack.GetFrames();
            foreach (StackFrame Frame in Frames)
            {
                if (Frame.GetMethod().Name == "ReceiveString")
                {
                    return true;
                }
            }
            return false;
        }

        public void CollectDataForWelmeVan(string txt)
        {
            // Changes made while parsing incoming lines are not echoed back to the other
            // application.
            if (MethodReceiveStringInCallStack())
            {
                return;
            }

            // Each call restarts the 100 ms timer, so three quick calls a, b and c are written
            // once as a, CR, b, CR, c after the calls stop.
            m_DelayedUpdateTimer.Enabled = false;
            if (m_CollectData.Length == 0)
            {
                m_CollectData = txt;
            }
            else
            {
                m_CollectData = m_CollectData + System.Convert.ToChar(13) + txt;
            }

            // Over 60000 characters the batch is flushed at once instead of waiting for the timer.
            if (m_CollectData.Length > 60000)
            {
                m_DelayedUpdateTimer_Tick(null, null);
            }
            else
            {
                m_DelayedUpdateTimer.Enabled = true;
            }
        }

        public void WriteDataForWelmeVan(string txt)
        {
            IntPtr hMapFile = MMF.OpenFileMapping((uint)MMF.FileMapAccess.FileMapWrite, false, "TELDAFEN-RulerPro-InData");
            if (hMapFile == IntPtr.Zero)
            {
                Console.WriteLine(@"memory mapped file ""TELDAFEN-RulerPro-InData"" not available");
                return;
            }

            // ASCIIEncoding gives one byte per character, so txt2.Length equals the byte count
            // copied, including the terminating zero.
            String txt2 = txt + Convert.ToChar(0);
            System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
            Byte[] bytes = enc.GetBytes(txt2);
            IntPtr pBuf = MMF.MapViewOfFile(hMapFile, MMF.FileMapAccess.FileMapWrite, 0, 0, 0);
            Marshal.Copy(bytes, 0, pBuf, txt2.Length);
            MMF.UnmapViewOfFile(pBuf);
            MMF.CloseHandle(hMapFile);

            // Empty text only clears the mapping and sends no signal; ClearDataForWelmeVan relies
            // on this.
            if (txt.Length > 0)
            {
                // Informs TELDAFEN-RulerPro that there is data in the memory mapped file
                this.EventReceiverForm.InformRemoteDataAvailable();
            }
        }

        public void ClearDataForWelmeVan()
        {
            WriteDataForWelmeVan("");
        }


        public bool Delete(MeasureInstrument measureinstrument)
        {
            // Matches by reference and asks the instrument to delete itself; false means it is not
            // in the list.
            for (int i = 0; i < this.MeasureInstrumentCount(); i++)
            {
                if (this.MeasureInstrument(i) == measureinstrument)
                {
                    this.MeasureInstrument(i).Delete();
                    return true;
                }
            }
            return false;
        }

        public void Delete__(string GUID)
        {
            // Sends the delete command straight to the other window by GUID, without going through
            // the shared-memory batch.
            WinAPI.Win32.SendArgs((IntPtr)m_EventReceiverForm.WelmeVanWindowHandle, "MEASUREINSTRUMENT:DELETE:ID=" + GUID);
        }
        #endregion
    
        [ComRegisterFunction]
        public static void RegisterClass(string key)
        {
        }

        [ComUnregisterFunction]
        public static void UnregisterClass(string key)
        {
        }

        [ComVisible(true)]
        public void Test()
        {
            Console.WriteLine("Test");
        }
    }
}
