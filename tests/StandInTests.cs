/*
 * Runs the library against a separate tool process that StartTool launches and that talks to it
 * through the shared memory files. Connect waits until the library sees that tool and has read its
 * Base version. Each change is checked only once the tool's next data has come back: Support.Pump
 * keeps the message loop running while a condition is awaited, and Support.NextData waits past the
 * batch delay for the answering update. After each update, tests look objects up again by ExtID
 * instead of trusting the ones they built.
 */
using System;
using System.Drawing;
using FenveNix.IxveMex;
using FenveNix.IxveMex.Application;
using FenveNix.IxveMex.MeasureInstruments;
using FenveNix.IxveMex.OverlayObjects;
using FenveNix.IxveMex.Scales;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's jobs, end to end with the tool's stand-in.
    /// </summary>
    public class StandInTests : ApiTest
    {
        /// <summary>
        /// Builds a line from screen coordinates, asks the tool to create it and waits until the
        /// tool's data lists it; it returns the object read from that data, so its GUID comes from
        /// the tool.
        /// </summary>
        private static SingleLine CreateLine(IxveMexRemoteAPI api, string extId)
        {
            SingleLine line = new SingleLine(api);
            line.Name = "line";
            line.ExtID = extId;
            line.A.Screen.X = 10;
            line.A.Screen.Y = 20;
            line.B.Screen.X = 110;
            line.B.Screen.Y = 120;
            line.CreateNew(Coordinate.eType.Screen);
            // Pump gives up after 5 seconds; asserting its result turns a missing reply into a
            // test failure instead of a null cast.
            Assert.True(Support.Pump(() => api.GetMeasureInstrumentByExtID(extId) != null));
            return (SingleLine)api.GetMeasureInstrumentByExtID(extId);
        }

        [Fact]
        public void ConnectsToTheRunningTool()
        {
            StartTool();
            // Connect follows StartTool, so on disposal, which runs in reverse order, the library
            // ends before the tool.
            IxveMexRemoteAPI api = Connect();
            Assert.True(api.IxveMexRunning());
            Assert.Equal(ApplicationData.eVersionType.Base, api.ApplicationData().VersionType);
            Assert.Equal(ApplicationData.eMode.Window, api.ApplicationData().Mode);
        }

        [Fact]
        public void CreatesAnInstrument()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            SingleLine line = CreateLine(api, "L1");
            // A non-empty GUID shows the tool assigned one.
            Assert.NotEqual("", line.GUID);
            Assert.Equal("line", line.Name);
            Assert.Equal(110, line.B.Screen.X);
            Assert.Equal(120, line.B.Screen.Y);
            Assert.Equal(20, line.A.Screen.Y);
        }

        [Fact]
        public void ChangesAnInstrument()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            SingleLine line = CreateLine(api, "L1");
            // Three property changes with no explicit send; NextData waits for the queued batch
            // and the data that answers it.
            line.Name = "changed";
            line.ColorLine = Color.Lime;
            line.A.Screen.X = 55;
            Support.NextData(api);

            // OutData holds the tool's published text, so the name change reached the tool and not
            // only the local object.
            Assert.Contains("|Name=changed|", Support.Read(Support.OutData));
            line = (SingleLine)api.GetMeasureInstrumentByExtID("L1");
            Assert.Equal("changed", line.Name);
            // Colors are compared by ARGB because a color read back equals Color.Lime in value but
            // not as a named color.
            Assert.Equal(Color.Lime.ToArgb(), line.ColorLine.ToArgb());
            Assert.Equal(55, line.A.Screen.X);
        }

        [Fact]
        public void DeletesInstruments()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            SingleLine first = CreateLine(api, "L1");
            SingleLine second = CreateLine(api, "L2");

            // Delete returns at once; the instrument leaves the list only when the tool's next
            // data omits it, hence the wait.
            Assert.True(api.Delete(first));
            Assert.True(Support.Pump(() => api.GetMeasureInstrumentByExtID("L1") == null));
            Assert.NotNull(api.GetMeasureInstrumentByExtID("L2"));

            // Deleting by GUID alone has the same effect as deleting the object.
            api.Delete__(second.GUID);
            Assert.True(Support.Pump(() => api.MeasureInstrumentCount() == 0));
        }

        [Fact]
        public void StartsTheDefinitionMode()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            // The tool adds the instrument under the requested name and ExtID, which is how the
            // test finds it.
            MeasureInstrument.StartSinglePointDefinitionMode(api, MeasureInstrument.eType.MarkerPoint, "M", "X1");
            Assert.True(Support.Pump(() => api.GetMeasureInstrumentByExtID("X1") != null));
            MarkerPoint marker = Assert.IsType<MarkerPoint>(api.GetMeasureInstrumentByExtID("X1"));
            Assert.Equal("M", marker.Name);
        }

        [Fact]
        public void CreatesChangesAndDeletesAnOverlayObject()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            OvLine line = new OvLine(api);
            line.ExtID = "O1";
            // Only B.Screen.X is set; A keeps its default.
            line.B.Screen.X = 40;
            line.CreateNew(Coordinate.eType.Screen);
            Assert.True(Support.Pump(() => api.GetOverlayObjectByExtID("O1") != null));

            line = Assert.IsType<OvLine>(api.GetOverlayObjectByExtID("O1"));
            Assert.Equal(40, line.B.Screen.X);
            line.HandleSize = 9;
            // Replaces the whole coordinate with one owned by the line, at screen X 7 and Y 8.
            line.A = new ScreenCoordinate(line, 7, 8, 0, 0);
            Support.NextData(api);
            Assert.Equal(9, ((OvLine)api.GetOverlayObjectByExtID("O1")).HandleSize);
            Assert.Equal(7, ((OvLine)api.GetOverlayObjectByExtID("O1")).A.Screen.X);
            Assert.Contains("|HandleSize=9", Support.Read(Support.OutData));

            // Deleting through the object itself; the count reaches 0 once the tool confirms.
            line.Delete();
            Assert.True(Support.Pump(() => api.OverlayObjectCount() == 0));
        }

        [Fact]
        public void CreatesTheScale()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            ScaleOrthogonal scale = new ScaleOrthogonal(api);
            scale.ReferenceDistanceValue = 2.5;
            scale.ReferenceDistanceUnit = "cm";
            scale.CreateNew(Coordinate.eType.Screen);

            // CurrentScale stays null until the tool's data contains a scale.
            Assert.True(Support.Pump(() => api.Scale().CurrentScale != null));
            ScaleOrthogonal current = Assert.IsType<ScaleOrthogonal>(api.Scale().CurrentScale);
            Assert.Equal("cm", api.Scale().Unit());
            Assert.Equal(2.5, current.ReferenceDistanceValue);
        }

        [Fact]
        public void ChangesTheApplicationSettings()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            ApplicationData data = api.ApplicationData();
            // Four settings changed and confirmed by a single NextData.
            data.AngleUnit = ApplicationData.eAngleUnit.Radiant;
            data.Mode = ApplicationData.eMode.Overlay;
            data.WindowStatusBarVisible = false;
            data.OverlayClipRect = new Rectangle(10, 20, 100, 50);
            Support.NextData(api);

            string published = Support.Read(Support.OutData);
            Assert.Contains("|AngleMode=Radiant|", published);
            Assert.Contains("|Mode=Overlay|", published);
            Assert.Contains("|WindowStatusBarVisible=false", published);
            Assert.Equal(ApplicationData.eAngleUnit.Radiant, data.AngleUnit);
            Assert.Equal(ApplicationData.eMode.Overlay, data.Mode);
            Assert.False(data.WindowStatusBarVisible);
            Assert.Equal(new Rectangle(10, 20, 100, 50), data.OverlayClipRect);
        }

        [Fact]
        public void ReportsTheToolsErrors()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            string error = null;
            // Keeps only errors about the {UNKNOWN} GUID, so other feedback cannot satisfy the
            // wait.
            api.FeedbackError += delegate(string message) { if (message.Contains("{UNKNOWN}")) error = message; };
            // Injects locally an instrument the tool does not know; renaming it sends a command
            // the tool answers with an error line.
            api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID={UNKNOWN}|Type=29|Name=M");
            api.MeasureInstrument(0).Name = "N";

            Assert.True(Support.Pump(() => error != null));
            Assert.StartsWith("MEASUREINSTRUMENT|Mode=error|", error);
        }

        [Fact]
        public void ProOnlyCallsAreRefusedByTheBaseTool()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            // With a Base tool, each Pro-only call throws before anything is sent.
            Assert.Throws<FeatureOnlyInProVersionException>(() => api.Command().LoadImageFromFile("a.png"));
            Assert.Throws<FeatureOnlyInProVersionException>(() => Scale.ActivateStoredScale(api, Scale.eStoredScale.Scale2));
            Assert.Throws<FeatureOnlyInProVersionException>(() => new CircleBy3Points(api));
        }

        [Fact]
        public void ProCommandsAreSent()
        {
            // No tool is needed; OfflinePro only makes the library believe it talks to Pro.
            IxveMexRemoteAPI api = OfflinePro();
            int id = api.Command().LoadImageFromFile(" a|b.png ");
            // The filename is trimmed and its pipe replaced with an underscore, since a pipe would
            // split the field: " a|b.png " becomes a_b.png.
            Assert.Equal("APPLICATION|Action=LoadImage|Source=File|Filename=a_b.png|CmdID=" + id, Support.SentCommands());
        }
    }
}
