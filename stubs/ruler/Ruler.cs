// Stand-in for the measuring tool itself: a host program, not rebuilt here. It does the tool's
// side of the remote protocol for real, from what it is sent or typed: an X window of the class
// and title that EventReceiverForm.CheckIxveMex looks for, the shared memory files
// /dev/shm/TELDAFEN-RulerPro-OutData and -InData, the window messages, the commands and the
// publishing of its state. It draws and exports no image, and it always reports the Base version.
// Each line typed on its standard input is applied like a command, e.g.
//   MEASUREINSTRUMENT|Mode=add|Type=29|Name=A|P_Screen=100/100
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace TELDAFEN.Ruler
{
    /// <summary>
    /// A measuring instrument or an overlay object, with the tags it was created or changed with.
    /// </summary>
    class Item
    {
        public string Kind;
        public string GUID;
        public List<KeyValuePair<string, string>> Tags = new List<KeyValuePair<string, string>>();
    }

    static class Program
    {
        #region protocol
        private const int WM_USER_WELMEVAN = 4025;
        private const int WM_COPYDATA = 0x004A;
        private const int CHECK_API_VERSION = 1;
        private const int SET_RECEIVER = 2;
        private const int DATA_READY = 10;
        private const int NEW_DATA_ACCESS = 11;
        private const int CLEAR_DATA = 12;
        private const int FEEDBACK_HANDLED = 13;
        private const int MAPPING_SIZE = 1 << 20;

        /// <summary>
        /// APPLICATION actions the tool knows; their tags are stored under the names
        /// ApplicationData.Update reads.
        /// </summary>
        private static readonly string[] Actions = { "ChangeToolbar", "SetWatchDirectory", "ChangeActiveMeasureFlexInstrumentList",
            "ChangeMainMenuMode", "ChangeTNAIcon", "ChangeMode", "ChangeAngleUnit", "ChangeOverlayClipRect",
            "ChangeInfoFontSizeScaleFactor", "LoadImage", "ExportImage", "ChangeAdditionalInfos", "ActivateStoredScale" };
        private static readonly Dictionary<string, string> ActionTags = new Dictionary<string, string> {
            { "Unit", "AngleMode" }, { "TriangularRuler", "TriangularRulerIcon" }, { "ScreenCutter", "ScreenCutterIcon" },
            { "Active", "MainMenuActive" }, { "Left", "OverlayClipRectLeft" }, { "Top", "OverlayClipRectTop" },
            { "Right", "OverlayClipRectRight" }, { "Bottom", "OverlayClipRectBottom" }, { "List", "ActiveMeasureFlexInstruments" } };
        private static readonly string[] ApplicationTags = { "Mode", "AngleMode", "TriangularRulerIcon", "ScreenCutterIcon",
            "MainMenuActive", "OverlayClipRectLeft", "OverlayClipRectTop", "OverlayClipRectRight", "OverlayClipRectBottom",
            "Filename", "WatchDirectoryActive", "WatchDirectory", "ActiveMeasureFlexInstruments", "WindowMeasureInstrumentToolBarVisible",
            "WindowDataSourceToolBarVisible", "WindowStatusBarVisible", "WindowMainMenuVisible" };
        #endregion

        #region state
        private static List<KeyValuePair<string, string>> m_Application = Parse((
            "VersionInfo=Base|Mode=Window|AngleMode=Degrees|Zoom=100|OffsetX=0|OffsetY=0|TriangularRulerIcon=true|ScreenCutterIcon=true|" +
            "MainMenuActive=true|WindowMeasureInstrumentToolBarVisible=true|WindowDataSourceToolBarVisible=true|" +
            "WindowStatusBarVisible=true|WindowMainMenuVisible=true").Split('|'), 0);
        private static List<KeyValuePair<string, string>> m_Scale;
        private static List<Item> m_Items = new List<Item>();
        private static List<string> m_Errors = new List<string>();
        private static int m_ReportedErrors;
        private static IntPtr m_Receiver = IntPtr.Zero;
        private static FileStream m_OutData, m_InData;
        private static IntPtr m_Display, m_Window;
        private static IntPtr m_PostMessageAtom, m_ReplyAtom, m_CopyDataAtom;
        private static Queue<string> m_Typed = new Queue<string>();
        #endregion

        static void Main()
        {
            m_OutData = CreateMapping("TELDAFEN-RulerPro-OutData");
            m_InData = CreateMapping("TELDAFEN-RulerPro-InData");
            OpenWindow();

            Thread reader = new Thread(ReadTyped);
            reader.IsBackground = true;
            reader.Start();
            Console.WriteLine("tool stand-in running, window 0x" + m_Window.ToInt64().ToString("x"));

            IntPtr ev = Marshal.AllocHGlobal(256);
            while (true)
            {
                while (X.XPending(m_Display) > 0)
                {
                    X.XNextEvent(m_Display, ev);
                    if (Marshal.ReadInt32(ev) == X.ClientMessage)
                    {
                        HandleMessage((X.XClientMessageEvent)Marshal.PtrToStructure(ev, typeof(X.XClientMessageEvent)));
                    }
                }
                string[] typed;
                lock (m_Typed)
                {
                    typed = m_Typed.ToArray();
                    m_Typed.Clear();
                }
                foreach (string line in typed)
                {
                    Apply(line);
                    Publish();
                }
                Thread.Sleep(5);
            }
        }

        #region messages
        private static void HandleMessage(X.XClientMessageEvent ev)
        {
            if (ev.message_type != m_PostMessageAtom)
            {
                return;
            }
            int msg = ev.l1.ToInt32();
            int wParam = ev.l2.ToInt32();
            if (msg == WM_USER_WELMEVAN && wParam == SET_RECEIVER)
            {
                m_Receiver = ev.l3;
            }
            // A SendMessage waits for its answer; the work follows it.
            if (ev.l4 != IntPtr.Zero)
            {
                int result = (msg == WM_COPYDATA || (msg == WM_USER_WELMEVAN && (wParam == CHECK_API_VERSION || wParam == SET_RECEIVER))) ? 1 : 0;
                Send(ev.l4, m_ReplyAtom, (IntPtr)result, IntPtr.Zero, IntPtr.Zero);
            }

            if (msg == WM_COPYDATA)
            {
                string text = ReadCopyData();
                Console.WriteLine("received: " + text);
                const string delete = "MEASUREINSTRUMENT:DELETE:ID=";
                Item item = text.StartsWith(delete) ? Find("MEASUREINSTRUMENT", text.Substring(delete.Length)) : null;
                if (item != null)
                    m_Items.Remove(item);
                else
                    Error("MEASUREINSTRUMENT", "", "unknown copy data " + text);
                Publish();
            }
            else if (msg == WM_USER_WELMEVAN)
            {
                switch (wParam)
                {
                    case SET_RECEIVER:
                        Publish();
                        break;
                    case DATA_READY:
                        string data = ReadInData();
                        PostToReceiver(CLEAR_DATA);
                        foreach (string line in data.Split('\r'))
                        {
                            if (line.Length > 0)
                                Apply(line);
                        }
                        Publish();
                        break;
                    case FEEDBACK_HANDLED:
                        m_Errors.RemoveRange(0, Math.Min(m_ReportedErrors, m_Errors.Count));
                        m_ReportedErrors = 0;
                        break;
                }
            }
        }

        private static void PostToReceiver(int wParam)
        {
            if (m_Receiver != IntPtr.Zero)
            {
                Send(m_Receiver, m_PostMessageAtom, m_Receiver, (IntPtr)WM_USER_WELMEVAN, (IntPtr)wParam);
            }
        }

        private static void Send(IntPtr window, IntPtr type, IntPtr l0, IntPtr l1, IntPtr l2)
        {
            X.XClientMessageEvent ev = new X.XClientMessageEvent();
            ev.type = X.ClientMessage;
            ev.window = window;
            ev.message_type = type;
            ev.format = 32;
            ev.l0 = l0;
            ev.l1 = l1;
            ev.l2 = l2;
            X.XSendEvent(m_Display, window, false, IntPtr.Zero, ref ev);
            X.XFlush(m_Display);
        }
        #endregion

        #region commands
        private static void Apply(string line)
        {
            Console.WriteLine("received: " + line);
            string[] parts = line.Split('|');
            string kind = parts[0].ToUpperInvariant();
            List<KeyValuePair<string, string>> tags = Parse(parts, 1);
            string mode = Get(tags, "Mode");
            string cmdId = Get(tags, "CmdID");
            string guid = Get(tags, "GUID");

            if (kind == "MEASUREINSTRUMENT" || kind == "OVERLAYOBJECT")
            {
                Item item = Find(kind, guid);
                if (mode == "add")
                {
                    item = new Item();
                    item.Kind = kind;
                    item.GUID = Guid.NewGuid().ToString("B").ToUpperInvariant();
                    SetAll(item.Tags, tags, "Mode", "CmdID", "GUID");
                    m_Items.Add(item);
                }
                else if (mode != "change" && mode != "remove")
                    Error(kind, cmdId, "unknown mode " + mode);
                else if (item == null)
                    Error(kind, cmdId, "unknown GUID " + guid);
                else if (mode == "change")
                    SetAll(item.Tags, tags, "Mode", "CmdID", "GUID");
                else
                    m_Items.Remove(item);
            }
            else if (kind == "SCALE")
            {
                if (mode == "")
                {
                    m_Scale = new List<KeyValuePair<string, string>>();
                    SetAll(m_Scale, tags, "CmdID");
                }
                else if (mode == "change" && m_Scale != null)
                    SetAll(m_Scale, tags, "Mode", "CmdID");
                else
                    Error(kind, cmdId, "no scale to " + mode);
            }
            else if (kind == "APPLICATION")
            {
                string action = Get(tags, "Action");
                if (action == "StartMeasureInstrumentDefinition")
                {
                    // as if the person had placed the instrument
                    Apply("MEASUREINSTRUMENT|Mode=add|Type=" + Get(tags, "Type") + "|Name=" + Get(tags, "Name") + "|ExtID=" + Get(tags, "ExtID"));
                }
                else if (Array.IndexOf(Actions, action) >= 0)
                {
                    foreach (KeyValuePair<string, string> tag in tags)
                    {
                        string name = ActionTags.ContainsKey(tag.Key) ? ActionTags[tag.Key] : tag.Key;
                        if (Array.IndexOf(ApplicationTags, name) >= 0 || name.StartsWith("AdditionalInfos"))
                            Set(m_Application, name, tag.Value);
                    }
                }
                else
                    Error(kind, cmdId, "unknown action " + action);
            }
            else
                Error(kind, cmdId, "unknown command");
        }

        private static void Error(string kind, string cmdId, string message)
        {
            string error = kind + "|Mode=error|CmdID=" + cmdId + "|Message=" + message;
            Console.WriteLine("error: " + error);
            m_Errors.Add(error);
        }

        private static Item Find(string kind, string guid)
        {
            return m_Items.Find(delegate(Item item) { return item.Kind == kind && item.GUID == guid; });
        }
        #endregion

        #region tags
        private static List<KeyValuePair<string, string>> Parse(string[] parts, int first)
        {
            List<KeyValuePair<string, string>> tags = new List<KeyValuePair<string, string>>();
            for (int i = first; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq > 0)
                    Set(tags, parts[i].Substring(0, eq), parts[i].Substring(eq + 1));
            }
            return tags;
        }

        private static string Get(List<KeyValuePair<string, string>> tags, string name)
        {
            int i = tags.FindIndex(delegate(KeyValuePair<string, string> tag) { return tag.Key == name; });
            return i < 0 ? "" : tags[i].Value;
        }

        private static void Set(List<KeyValuePair<string, string>> tags, string name, string value)
        {
            int i = tags.FindIndex(delegate(KeyValuePair<string, string> tag) { return tag.Key == name; });
            if (i < 0)
                tags.Add(new KeyValuePair<string, string>(name, value));
            else
                tags[i] = new KeyValuePair<string, string>(name, value);
        }

        private static void SetAll(List<KeyValuePair<string, string>> tags, List<KeyValuePair<string, string>> from, params string[] except)
        {
            foreach (KeyValuePair<string, string> tag in from)
            {
                if (Array.IndexOf(except, tag.Key) < 0)
                    Set(tags, tag.Key, tag.Value);
            }
        }

        private static string Join(List<KeyValuePair<string, string>> tags)
        {
            List<string> parts = tags.ConvertAll(delegate(KeyValuePair<string, string> tag) { return tag.Key + "=" + tag.Value; });
            return string.Join("|", parts.ToArray());
        }
        #endregion

        #region shared memory
        private static FileStream CreateMapping(string name)
        {
            FileStream file = new FileStream("/dev/shm/" + name, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            file.SetLength(MAPPING_SIZE);
            return file;
        }

        private static void Publish()
        {
            List<string> lines = new List<string>();
            lines.Add("APPLICATION|" + Join(m_Application));
            if (m_Scale != null)
                lines.Add("SCALE|Mode=data|" + Join(m_Scale));
            foreach (string kind in new string[] { "MEASUREINSTRUMENT", "OVERLAYOBJECT" })
            {
                foreach (Item item in m_Items)
                {
                    if (item.Kind == kind)
                        lines.Add(kind + "|Mode=data|GUID=" + item.GUID + "|" + Join(item.Tags));
                }
            }
            lines.AddRange(m_Errors);
            m_ReportedErrors = m_Errors.Count;
            lines.Add("<EndOfData>");

            byte[] text = Encoding.UTF8.GetBytes(string.Join("\r", lines.ToArray()) + "\0");
            int length = Math.Min(text.Length, MAPPING_SIZE - 1);
            // The first byte goes last, so a reader sees either nothing or the whole text.
            m_OutData.Position = 0;
            m_OutData.WriteByte(0);
            m_OutData.Write(text, 1, length - 1);
            m_OutData.WriteByte(0);
            m_OutData.Position = 0;
            m_OutData.WriteByte(text[0]);
            m_OutData.Flush();
            PostToReceiver(NEW_DATA_ACCESS);
        }

        private static string ReadInData()
        {
            byte[] data = new byte[MAPPING_SIZE];
            m_InData.Position = 0;
            int length = m_InData.Read(data, 0, data.Length);
            int end = Array.IndexOf(data, (byte)0, 0, length);
            return Encoding.UTF8.GetString(data, 0, end < 0 ? length : end);
        }
        #endregion

        #region X11
        private static void OpenWindow()
        {
            m_Display = X.XOpenDisplay(IntPtr.Zero);
            if (m_Display == IntPtr.Zero)
            {
                throw new Exception("no X display (DISPLAY=" + Environment.GetEnvironmentVariable("DISPLAY") + ")");
            }
            X.XSetErrorHandler(X.IgnoreErrors);
            m_Window = X.XCreateSimpleWindow(m_Display, X.XDefaultRootWindow(m_Display), 0, 0, 1, 1, 0, UIntPtr.Zero, UIntPtr.Zero);
            X.XClassHint hint = new X.XClassHint();
            hint.res_name = Marshal.StringToHGlobalAnsi("TELDAFEN-Ruler");
            hint.res_class = Marshal.StringToHGlobalAnsi("TWelmeVanForm");
            X.XSetClassHint(m_Display, m_Window, ref hint);
            X.XStoreName(m_Display, m_Window, "MB-Ruler");
            m_PostMessageAtom = X.XInternAtom(m_Display, "_SWF_PostMessageAtom", false);
            m_ReplyAtom = X.XInternAtom(m_Display, "_STUB_SendMessageReply", false);
            m_CopyDataAtom = X.XInternAtom(m_Display, "_STUB_COPYDATA", false);
            X.XFlush(m_Display);
        }

        private static string ReadCopyData()
        {
            IntPtr type, items, after, data;
            int format;
            X.XGetWindowProperty(m_Display, m_Window, m_CopyDataAtom, IntPtr.Zero, (IntPtr)(MAPPING_SIZE / 4),
                                 false, IntPtr.Zero, out type, out format, out items, out after, out data);
            if (data == IntPtr.Zero)
            {
                return "";
            }
            byte[] bytes = new byte[items.ToInt32()];
            Marshal.Copy(data, bytes, 0, bytes.Length);
            X.XFree(data);
            int end = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, end < 0 ? bytes.Length : end);
        }

        private static void ReadTyped()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    lock (m_Typed)
                    {
                        m_Typed.Enqueue(line.Trim());
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// The libX11 functions the stand-in calls.
    /// </summary>
    static class X
    {
        public const int ClientMessage = 33;

        // sized as an XEvent, which XSendEvent reads whole
        [StructLayout(LayoutKind.Sequential, Size = 192)]
        public struct XClientMessageEvent
        {
            public int type;
            public IntPtr serial;
            public bool send_event;
            public IntPtr display;
            public IntPtr window;
            public IntPtr message_type;
            public int format;
            public IntPtr l0, l1, l2, l3, l4;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct XClassHint
        {
            public IntPtr res_name;
            public IntPtr res_class;
        }

        public delegate int XErrorHandler(IntPtr display, IntPtr error);
        // a window that is gone (a client that ended) is no reason to end the tool
        public static readonly XErrorHandler IgnoreErrors = delegate(IntPtr display, IntPtr error) { return 0; };

        [DllImport("libX11.so.6")] public static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] public static extern IntPtr XSetErrorHandler(XErrorHandler handler);
        [DllImport("libX11.so.6")] public static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] public static extern IntPtr XCreateSimpleWindow(IntPtr display, IntPtr parent, int x, int y, uint width, uint height, uint border_width, UIntPtr border, UIntPtr background);
        [DllImport("libX11.so.6")] public static extern int XSetClassHint(IntPtr display, IntPtr window, ref XClassHint hint);
        [DllImport("libX11.so.6")] public static extern int XStoreName(IntPtr display, IntPtr window, string name);
        [DllImport("libX11.so.6")] public static extern IntPtr XInternAtom(IntPtr display, string name, bool only_if_exists);
        [DllImport("libX11.so.6")] public static extern int XPending(IntPtr display);
        [DllImport("libX11.so.6")] public static extern int XNextEvent(IntPtr display, IntPtr ev);
        [DllImport("libX11.so.6")] public static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr event_mask, ref XClientMessageEvent ev);
        [DllImport("libX11.so.6")] public static extern int XFlush(IntPtr display);
        [DllImport("libX11.so.6")] public static extern int XFree(IntPtr data);
        [DllImport("libX11.so.6")] public static extern int XGetWindowProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr offset, IntPtr length, bool delete, IntPtr req_type,
                                                                                out IntPtr actual_type, out int actual_format, out IntPtr nitems, out IntPtr bytes_after, out IntPtr prop);
    }
}
