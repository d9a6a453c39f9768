using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FenveNix.IxveMex;
using FenveNix.IxveMex.MeasureInstruments;
using MB_RulerPro_remote_API_Demo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The demo program's jobs: the hotkey, the dynamic triangle (Base) and circle (Pro).
    /// </summary>
    public class DemoTests : ApiTest
    {
        /// <summary>
        /// Same value MainForm.WndProc compares against, so posting it reaches HandleHotKey.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Looks up the three ExtIDs UNIQUE_DynamicLine_0 to _2 and skips the ones that are
        /// missing. A count of 3 means the whole triangle is there, and an empty list means none of
        /// it is.
        /// </summary>
        private static List<SingleLine> TriangleLines(IxveMexRemoteAPI api)
        {
            List<SingleLine> lines = new List<SingleLine>();
            for (int i = 0; i < 3; i++)
            {
                SingleLine line = (SingleLine)api.GetMeasureInstrumentByExtID("UNIQUE_DynamicLine_" + i);
                if (line != null)
                    lines.Add(line);
            }
            return lines;
        }

        [Fact]
        public void HotkeyStartsTheStepByStepLine()
        {
            StartTool();
            MainForm form = new MainForm();
            try
            {
                // Showing creates the handle, and MainForm builds its HotkeyExample in
                // OnHandleCreated, so the key is held only from here on.
                form.Show();
                // the key is taken by the demo now: a second registration fails, as on Windows
                Assert.Throws<Exception>(() => new HotkeyExample(Own(new Form()), null));

                // Imitates the system delivering hotkey id 1. WndProc passes the id on to
                // HandleHotKey.
                WinAPI.Win32.PostMessage(form.Handle.ToInt32(), WM_HOTKEY, 1, 0);
                ListBox list = (ListBox)form.Controls[0];
                // The list is rebuilt on each DataUpdated from the instruments' ToString, so this
                // waits until the one instrument the hotkey started has been reported back.
                Assert.True(Support.Pump(() => list.Items.Count == 1 && list.Items[0].ToString().StartsWith("Hotkey: Step by Step[11]")));
            }
            finally
            {
                // Close runs OnFormClosing, which disposes the HotkeyExample and the remote API;
                // the registration after the finally block depends on that.
                form.Close();
            }

            // closing the window gave the key back; another id is not the demo's
            HotkeyExample hotkey = Own(new HotkeyExample(Own(new Form()), null));
            Assert.False(hotkey.HandleHotKey(2));
        }

        [Fact]
        public void TriangleFollowsTheMarkersInBase()
        {
            StandIn tool = StartTool();
            IxveMexRemoteAPI api = Connect();
            DynamicCircleByMarkers dynamic = new DynamicCircleByMarkers(api, "A", "B", "C");
            // Runs the update after every data update, the same way MainForm does.
            api.DataUpdated += dynamic.Update;

            tool.Type("MEASUREINSTRUMENT|Mode=add|Type=29|Name=A|P_Screen=100/100");
            tool.Type("MEASUREINSTRUMENT|Mode=add|Type=29|Name=B|P_Screen=300/120");
            // Waiting for exactly two instruments shows that two markers alone add no lines.
            Assert.True(Support.Pump(() => api.MeasureInstrumentCount() == 2));
            tool.Type("MEASUREINSTRUMENT|Mode=add|Type=29|Name=C|P_Screen=200/300");
            Assert.True(Support.Pump(() => TriangleLines(api).Count == 3));

            // Line i runs from marker i to the next one and wraps around: A(100,100) to
            // B(300,120), B to C(200,300), then C back to A.
            int[][] ends = { new[] { 100, 100, 300, 120 }, new[] { 300, 120, 200, 300 }, new[] { 200, 300, 100, 100 } };
            List<SingleLine> lines = TriangleLines(api);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(ends[i], new[] { lines[i].A.Screen.X, lines[i].A.Screen.Y, lines[i].B.Screen.X, lines[i].B.Screen.Y });
                Assert.False(lines[i].Enabled);
                Assert.Equal(Color.Blue.ToArgb(), lines[i].ColorLine.ToArgb());
            }

            // the lines are there: another update adds nothing
            dynamic.Update();
            // Leaves time for any extra add to arrive before counting: 3 markers plus 3 lines make
            // 6.
            Support.Pump(500);
            Assert.Equal(6, api.MeasureInstrumentCount());

            // a marker is gone: so is the triangle
            api.Delete(dynamic.GetMarkerPointByName("B"));
            // With B deleted, only A and C remain, so a count of 2 means all three lines were
            // removed along with it.
            Assert.True(Support.Pump(() => api.MeasureInstrumentCount() == 2));
            Assert.Empty(TriangleLines(api));
        }

        [Fact]
        public void CircleRunsThroughTheMarkersInPro()
        {
            IxveMexRemoteAPI api = OfflinePro();
            // With no tool, the data lines go straight into the parser as if the tool had
            // published them.
            api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID=GA|Type=29|Name=A|P_Screen=100/100");
            api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID=GB|Type=29|Name=B|P_Screen=300/120");
            api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID=GC|Type=29|Name=C|P_Screen=200/300");

            new DynamicCircleByMarkers(api, "A", "B", "C").Update();

            // Sent commands are separated by '\r'; the only one containing Mode=add is the
            // circle's create command.
            string create = Array.Find(Support.SentCommands().Split('\r'), command => command.Contains("Mode=add"));
            Assert.StartsWith("MEASUREINSTRUMENT|Mode=add|ExtID=UNIQUE_DynamicCircle|Type=6|Visible=true|Enabled=false|", create);
            Assert.Contains("|ColorLine=16711680|", create);
            // The three points on the circle are the marker screen positions, in the order A, B,
            // C.
            Assert.Contains("|Point1OnCircle_Screen=100/100|Point2OnCircle_Screen=300/120|Point3OnCircle_Screen=200/300|", create);
        }
    }
}
