/*
 * Drives the library without a running tool, either by handing it protocol lines through
 * ReceiveString or by writing the tool's text into OutData and calling UpdateIxveMexData, then
 * checks the objects it builds and the commands it writes. Each test takes a fresh library from
 * Offline or OfflinePro, which clear the shared memory files and empty InData first, so no test
 * sees another's data. Lines are pipe-separated fields: a section name, a Mode and Key=Value
 * pairs. OfflinePro also feeds a VersionInfo=Pro line so that classes the Base tool refuses, such
 * as CircleBy3Points, can be created.
 */
using System;
using FenveNix.IxveMex;
using FenveNix.IxveMex.Application;
using FenveNix.IxveMex.MeasureInstruments;
using FenveNix.IxveMex.OverlayObjects;
using FenveNix.IxveMex.Scales;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library with no tool running: data it is given, data it reads, commands it writes.
    /// </summary>
    public class LibraryTests : ApiTest
    {
        /// <summary>
        /// Feeds one data line per known type code and checks that each becomes an instance of the
        /// paired class, kept in arrival order and found by ExtID.
        /// </summary>
        [Fact]
        public void InstrumentLinesBecomeObjectsOfTheirClass()
        {
            // With no tool, UpdateIxveMexData reports no update, so everything below comes only
            // from ReceiveString.
            IxveMexRemoteAPI api = OfflinePro();
            Assert.False(api.IxveMexRunning());
            Assert.False(api.UpdateIxveMexData());

            // The codes are not contiguous, and the raw code 10007 must come back unchanged as the
            // instrument's Type.
            Tuple<int, Type>[] kinds = {
                Tuple.Create(1, typeof(TriangularRuler)), Tuple.Create(2, typeof(CoordinateSystem)),
                Tuple.Create(3, typeof(DoubleCrossHair)), Tuple.Create(6, typeof(CircleBy3Points)),
                Tuple.Create(36, typeof(CircleDiameter)), Tuple.Create(19, typeof(CircleByCenter)),
                Tuple.Create(28, typeof(CircleInterpolation)), Tuple.Create(23, typeof(Ellipse)),
                Tuple.Create(8, typeof(Polygon)), Tuple.Create(25, typeof(Polyline)),
                Tuple.Create(11, typeof(SingleLine)), Tuple.Create(12, typeof(SimpleAngle)),
                Tuple.Create(13, typeof(TwoLines)), Tuple.Create(14, typeof(DistancePointToLine)),
                Tuple.Create(18, typeof(AngleAtCircle)), Tuple.Create(17, typeof(ThreeCircleCenterOffset)),
                Tuple.Create(29, typeof(MarkerPoint)), Tuple.Create(31, typeof(ConcentricCircles)),
                Tuple.Create(10007, typeof(MeasureFlex)) };
            foreach (Tuple<int, Type> kind in kinds)
            {
                // The code is reused in GUID, Name and ExtID, so code 36 gives G36, N36 and E36,
                // and every check below can be derived from the code alone.
                api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID=G" + kind.Item1 + "|Type=" + kind.Item1 + "|Name=N" + kind.Item1 + "|ExtID=E" + kind.Item1);
            }
            // a type the factory does not know is dropped
            api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID=G30|Type=30|Name=N30|ExtID=E30");

            // The count matches the list, which shows the Type=30 line added nothing.
            Assert.Equal(kinds.Length, api.MeasureInstrumentCount());
            for (int i = 0; i < kinds.Length; i++)
            {
                MeasureInstrument instrument = api.GetMeasureInstrumentByExtID("E" + kinds[i].Item1);
                // Index i and the ExtID lookup must return the same object, so instruments are
                // stored in the order their lines arrived.
                Assert.Same(api.MeasureInstrument(i), instrument);
                Assert.IsType(kinds[i].Item2, instrument);
                Assert.Equal("G" + kinds[i].Item1, instrument.GUID);
                Assert.Equal("N" + kinds[i].Item1, instrument.Name);
            }
            Assert.Equal((MeasureInstrument.eType)10007, api.GetMeasureInstrumentByExtID("E10007").Type);
            Assert.Null(api.GetMeasureInstrumentByExtID("E30"));
            // An index one past the end gives null rather than an exception.
            Assert.Null(api.MeasureInstrument(kinds.Length));

            // a marker's X and Y are its position in the coordinate system, with the unit
            api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID=G29|Type=29|P_Absolute=120/45|P_CoordSystem=12 mm/4 mm");
            // The second G29 line has no ExtID, yet E29 still finds the object, so a line with a
            // known GUID and type updates that instrument and keeps the fields it omits.
            MarkerPoint marker = (MarkerPoint)api.GetMeasureInstrumentByExtID("E29");
            // P_CoordSystem splits at the slash into X and Y, and each part into a number and a
            // unit: "12 mm/4 mm" gives 12 mm and 4 mm.
            Assert.Equal(new object[] { 12d, "mm", 4d, "mm" }, new object[] { marker.X.Value, marker.X.Unit, marker.Y.Value, marker.Y.Unit });
        }

        [Fact]
        public void OverlayScaleAndApplicationLinesAreApplied()
        {
            IxveMexRemoteAPI api = OfflinePro();

            // A_Screen and B_Screen are X/Y pairs, so B_Screen=3/4 gives B.Screen.Y of 4; Layer=3
            // maps to Layer3.
            api.ReceiveString("OVERLAYOBJECT|Mode=data|GUID=O1|Type=2|ExtID=L|Layer=3|A_Screen=1/2|B_Screen=3/4");
            OvLine line = Assert.IsType<OvLine>(api.GetOverlayObjectByExtID("L"));
            Assert.Same(line, api.OverlayObject(0));
            Assert.Equal("O1", line.GUID);
            Assert.Equal(OverlayObject.eLayer.Layer3, line.Layer);
            Assert.Equal(4, line.B.Screen.Y);
            // the GUID with another type: the object is replaced; with an unknown type: it is gone
            api.ReceiveString("OVERLAYOBJECT|Mode=data|GUID=O1|Type=1");
            // Same GUID O1 but Type=1: index 0 now holds a SinglePoint and the count stays 1.
            Assert.IsType<SinglePoint>(api.OverlayObject(0));
            Assert.Equal(1, api.OverlayObjectCount());
            api.ReceiveString("OVERLAYOBJECT|Mode=data|GUID=O1|Type=4");
            // Type=4 with a known GUID removes the object instead of replacing it.
            Assert.Equal(0, api.OverlayObjectCount());

            api.ReceiveString("SCALE|Mode=data|Type=1|PhysicalDistanceValue=5|PhysicalDistanceUnit=mm");
            Assert.IsType<ScaleOrthogonal>(api.Scale().CurrentScale);
            Assert.Equal("mm", api.Scale().Unit());

            // a line without an axis's scale type keeps the type that axis had
            api.ReceiveString("SCALE|Mode=data|Type=3|ScaleTypeX2=3");
            // The first line set ScaleTypeX2 to Logarithmic and this one leaves it out, so it
            // stays Logarithmic; X1, never given, reads as Linear.
            api.ReceiveString("SCALE|Mode=data|Type=3");
            ScaleCoordinateSystem2 system2 = Assert.IsType<ScaleCoordinateSystem2>(api.Scale().CurrentScale);
            Assert.Equal(ScaleCoordinateSystem2.eScaleType.Linear, system2.ScaleTypeX1);
            Assert.Equal(ScaleCoordinateSystem2.eScaleType.Logarithmic, system2.ScaleTypeX2);
            api.ReceiveString("SCALE|Mode=data|Type=4|ScaleTypeY=2");
            // ScaleTypeY=2 from the previous line survives as Invers, while X reads as Linear.
            api.ReceiveString("SCALE|Mode=data|Type=4");
            ScaleCoordinateSystem1 system1 = Assert.IsType<ScaleCoordinateSystem1>(api.Scale().CurrentScale);
            Assert.Equal(ScaleCoordinateSystem1.eScaleType.Linear, system1.ScaleTypeX);
            Assert.Equal(ScaleCoordinateSystem1.eScaleType.Invers, system1.ScaleTypeY);
            api.ReceiveString("SCALE|Mode=data|Type=5|AngleInterval=1|ScaleType=3");
            // AngleInterval=1 and ScaleType=3 from the previous line survive as Interval_180to180
            // and Logarithmic.
            api.ReceiveString("SCALE|Mode=data|Type=5");
            ScalePolarCoordinates polar = Assert.IsType<ScalePolarCoordinates>(api.Scale().CurrentScale);
            Assert.Equal(ScalePolarCoordinates.eAngleInterval.Interval_180to180, polar.AngleInterval);
            Assert.Equal(ScalePolarCoordinates.eScaleType.Logarithmic, polar.ScaleType);

            // One APPLICATION line sets several values; its AngleMode key feeds the AngleUnit
            // property.
            api.ReceiveString("APPLICATION|VersionInfo=Base|Mode=Overlay|AngleMode=Gon|Zoom=200");
            Assert.Equal(ApplicationData.eVersionType.Base, api.VersionType);
            Assert.Equal(ApplicationData.eMode.Overlay, api.ApplicationData().Mode);
            Assert.Equal(ApplicationData.eAngleUnit.Gon, api.ApplicationData().AngleUnit);
            Assert.Equal(200, api.ApplicationData().Zoom);
        }

        [Fact]
        public void UpdateIxveMexDataAppliesTheToolsData()
        {
            IxveMexRemoteAPI api = Offline();
            string error = null;
            int updates = 0;
            // Keeps the last error line and counts DataUpdated events across the three reads.
            api.FeedbackError += delegate(string message) { error = message; };
            api.DataUpdated += delegate { updates++; };

            // Lines are separated by carriage returns and the text ends with <EndOfData>;
            // Support.Write adds the NUL that ends the text.
            Support.Write(Support.OutData, "APPLICATION|VersionInfo=Base\rMEASUREINSTRUMENT|Mode=data|GUID=G1|Type=29|Name=A\r" +
                "MEASUREINSTRUMENT|Mode=data|GUID=G2|Type=29|Name=B\rOVERLAYOBJECT|Mode=data|GUID=O1|Type=1\r<EndOfData>");
            // The whole text is applied in one read and raises DataUpdated once, not once per
            // line.
            Assert.True(api.UpdateIxveMexData());
            Assert.Equal(2, api.MeasureInstrumentCount());
            Assert.Equal(1, api.OverlayObjectCount());
            Assert.Equal(ApplicationData.eVersionType.Base, api.VersionType);
            Assert.Equal(1, updates);

            // what the data no longer lists is removed; an error line is reported, not parsed
            Support.Write(Support.OutData, "MEASUREINSTRUMENT|Mode=data|GUID=G2|Type=29|Name=B\r" +
                "MEASUREINSTRUMENT|Mode=error|CmdID=7|GUID=G1|Type=29\r<EndOfData>");
            // The text is a full snapshot: G1 appears only in an error line and O1 not at all, so
            // both are removed and only G2 remains.
            Assert.True(api.UpdateIxveMexData());
            Assert.Equal(1, api.MeasureInstrumentCount());
            Assert.Equal("G2", api.MeasureInstrument(0).GUID);
            Assert.Equal(0, api.OverlayObjectCount());
            // FeedbackError receives the whole error line unchanged.
            Assert.Equal("MEASUREINSTRUMENT|Mode=error|CmdID=7|GUID=G1|Type=29", error);

            // a text without its end mark may still be being written: nothing of it is applied
            Support.Write(Support.OutData, "MEASUREINSTRUMENT|Mode=data|GUID=G3|Type=29|Name=C");
            // The read returns false and the update count stays at 2, so no event is raised for
            // the incomplete text.
            Assert.False(api.UpdateIxveMexData());
            Assert.Equal(1, api.MeasureInstrumentCount());
            Assert.Equal(2, updates);
            // each read, whole or not, gives back the mapping it opened
            Assert.Equal(0, Support.OpenMappings());
        }

        [Fact]
        public void CommandsAreBatchedIntoInData()
        {
            IxveMexRemoteAPI api = Offline();

            // The returned id is the CmdID given to this command; the next command takes id + 1.
            int id = MeasureInstrument.StartSinglePointDefinitionMode(api, MeasureInstrument.eType.MarkerPoint, "M", "X1");
            api.ApplicationData().AngleUnit = ApplicationData.eAngleUnit.Radiant;
            // InData is still empty straight after both calls, so commands are queued rather than
            // written as they are issued.
            Assert.Equal("", Support.Read(Support.InData));

            // SentCommands waits for the batch: both commands in issue order, joined by a carriage
            // return with none after the last, so an id of 5 gives CmdID=5 and CmdID=6.
            Assert.Equal("APPLICATION|Action=StartMeasureInstrumentDefinition|Type=29|Name=M|ExtID=X1|CmdID=" + id + "\r" +
                         "APPLICATION|Action=ChangeAngleUnit|Unit=Radiant|CmdID=" + (id + 1), Support.SentCommands());
            // Writing the batch leaves no open handle or mapped view of the shared memory files.
            Assert.Equal(0, Support.OpenMappings());
        }
    }
}
