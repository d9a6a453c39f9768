using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenveNix.IxveMex;
using Xunit;

// The tests share the shared memory files and the X display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the tests share: the message loop, the shared memory files and the tool's stand-in.
    /// </summary>
    static class Support
    {
        public const string OutData = "/dev/shm/TELDAFEN-RulerPro-OutData";
        public const string InData = "/dev/shm/TELDAFEN-RulerPro-InData";

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up.
        /// </summary>
        public static bool Pump(Func<bool> until, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            Pump(() => false, milliseconds);
        }

        /// <summary>
        /// Runs the message loop until a data update has come in after the commands sent so far.
        /// </summary>
        public static void NextData(IxveMexRemoteAPI api)
        {
            int updates = 0;
            IxveMexRemoteAPI.DataUpdatedHandler counter = delegate { updates++; };
            api.DataUpdated += counter;
            // the batch goes out after 100 ms; the data that answers it is the second update
            Pump(300);
            Assert.True(Pump(() => updates > 0));
            api.DataUpdated -= counter;
        }

        /// <summary>
        /// No tool: neither shared memory file exists.
        /// </summary>
        public static void NoTool()
        {
            File.Delete(OutData);
            File.Delete(InData);
        }

        /// <summary>
        /// Writes a NUL-terminated text into a 1 MiB shared memory file, as the tool does.
        /// </summary>
        public static void Write(string file, string text)
        {
            using (FileStream stream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write))
            {
                stream.SetLength(1 << 20);
                byte[] bytes = Encoding.UTF8.GetBytes(text + "\0");
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        [DllImport("libc")]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// How many handles (open files) and views (mapped regions) of the shared memory files
        /// this process holds.
        /// </summary>
        public static int OpenMappings()
        {
            int open = Array.FindAll(File.ReadAllLines("/proc/self/maps"), line => line.Contains("TELDAFEN-RulerPro")).Length;
            byte[] target = new byte[1024];
            for (int fd = 0; fd < 1024; fd++)
            {
                int length = readlink("/proc/self/fd/" + fd, target, target.Length);
                if (length > 0 && Encoding.UTF8.GetString(target, 0, length).Contains("TELDAFEN-RulerPro"))
                    open++;
            }
            return open;
        }

        public static string Read(string file)
        {
            string text = Encoding.UTF8.GetString(File.ReadAllBytes(file));
            return text.Substring(0, text.IndexOf('\0'));
        }

        /// <summary>
        /// Waits until the library has sent a batch to InData.
        /// </summary>
        public static string SentCommands()
        {
            Pump(() => Read(InData).Length > 0);
            return Read(InData);
        }
    }

    /// <summary>
    /// A test class whose libraries (and stand-ins) end with each test, so that no receiver
    /// window of an earlier test takes part in a later one.
    /// </summary>
    public abstract class ApiTest : IDisposable
    {
        private List<IDisposable> m_Owned = new List<IDisposable>();

        protected T Own<T>(T item) where T : IDisposable
        {
            m_Owned.Add(item);
            return item;
        }

        /// <summary>
        /// The library with no tool running and an empty InData, for reading what it sends.
        /// </summary>
        protected IxveMexRemoteAPI Offline()
        {
            Support.NoTool();
            Support.Write(Support.InData, "");
            return Own(new IxveMexRemoteAPI());
        }

        /// <summary>
        /// The library with no tool, told by a line of the test's own that the tool is Pro.
        /// </summary>
        protected IxveMexRemoteAPI OfflinePro()
        {
            IxveMexRemoteAPI api = Offline();
            api.ReceiveString("APPLICATION|VersionInfo=Pro");
            return api;
        }

        protected StandIn StartTool()
        {
            return Own(new StandIn());
        }

        /// <summary>
        /// The library connected to the stand-in, with its first data read.
        /// </summary>
        protected IxveMexRemoteAPI Connect()
        {
            IxveMexRemoteAPI api = Own(new IxveMexRemoteAPI());
            Assert.True(Support.Pump(() => api.IxveMexRunning() &&
                api.VersionType == FenveNix.IxveMex.Application.ApplicationData.eVersionType.Base));
            return api;
        }

        public void Dispose()
        {
            m_Owned.Reverse();
            foreach (IDisposable item in m_Owned)
                item.Dispose();
        }
    }

    /// <summary>
    /// The tool's stand-in (stubs/ruler), started as a process beside the tests and ended with
    /// them.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private Process m_Process;

        public StandIn()
        {
            Support.NoTool();
            string exe = Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "TELDAFEN-Ruler.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            m_Process = Process.Start(info);
            // the stand-in says it runs once its window and files exist
            ManualResetEvent running = new ManualResetEvent(false);
            m_Process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { running.Set(); };
            m_Process.BeginOutputReadLine();
            if (!running.WaitOne(10000))
            {
                Dispose();
                throw new Exception("the tool's stand-in did not start");
            }
        }

        /// <summary>
        /// A line typed into the stand-in, as a person places an instrument.
        /// </summary>
        public void Type(string line)
        {
            m_Process.StandardInput.WriteLine(line);
            m_Process.StandardInput.Flush();
        }

        public void Dispose()
        {
            m_Process.Kill();
            m_Process.WaitForExit();
            Support.NoTool();
        }
    }
}
