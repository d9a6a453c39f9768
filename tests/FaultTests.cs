using System;
using FenveNix.IxveMex;
using FenveNix.IxveMex.Application;
using FenveNix.IxveMex.MeasureInstruments;
using FenveNix.IxveMex.OverlayObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Values the library writes in one form must be read back in the same form.
    /// </summary>
    public class FaultTests : ApiTest
    {
        [Fact]
        public void ChangedLayerAndPointStyleComeBack()
        {
            StartTool();
            IxveMexRemoteAPI api = Connect();
            OvLine line = new OvLine(api);
            line.ExtID = "O1";
            line.CreateNew(Coordinate.eType.Screen);
            Assert.True(Support.Pump(() => api.GetOverlayObjectByExtID("O1") != null));

            // Fetches it again so that the changes are made on the object built from published
            // data, not on the local one.
            line = (OvLine)api.GetOverlayObjectByExtID("O1");
            line.Layer = OverlayObject.eLayer.Layer2;
            line.HandleStyle = OverlayObject.ePointStyle.Square;
            Support.NextData(api);

            line = Assert.IsType<OvLine>(api.GetOverlayObjectByExtID("O1"));
            Assert.Equal(OverlayObject.eLayer.Layer2, line.Layer);
            Assert.Equal(OverlayObject.ePointStyle.Square, line.HandleStyle);
        }

        [Fact]
        public void ApplicationDataReadsWhatIsWritten()
        {
            IxveMexRemoteAPI api = OfflinePro();
            api.Command().SetAdditionalInfos(ApplicationData.eAdditionalInfoPosition.LeftBottom, new[] { "left bottom" });
            api.Command().SetAdditionalInfos(ApplicationData.eAdditionalInfoPosition.RightTop, new[] { "right top", "2" });

            // the tool reports the texts back as it was sent them
            foreach (string command in Support.SentCommands().Split('\r'))
                api.ReceiveString(command);
            // AdditionalInfos is indexed by the position enum cast to int. Each position keeps its
            // own array of texts.
            Assert.Equal(new[] { "left bottom" }, api.ApplicationData().AdditionalInfos[(int)ApplicationData.eAdditionalInfoPosition.LeftBottom]);
            Assert.Equal(new[] { "right top", "2" }, api.ApplicationData().AdditionalInfos[(int)ApplicationData.eAdditionalInfoPosition.RightTop]);

            // A VersionInfo tag alone is enough to change VersionType.
            api.ReceiveString("APPLICATION|VersionInfo=BaseForCommercialUse");
            Assert.Equal(ApplicationData.eVersionType.BaseForCommercialUse, api.VersionType);
        }

        [Fact]
        public void MovedMeasureFlexPointComesBack()
        {
            StandIn tool = StartTool();
            IxveMexRemoteAPI api = Connect();
            tool.Type("MEASUREINSTRUMENT|Mode=add|Type=10021|Name=F|PointList=P1,P2|Point_P1_Screen=10/20|Point_P2_Screen=30/40");
            Assert.True(Support.Pump(() => api.MeasureInstrumentCount() == 1));

            ((MeasureFlex)api.MeasureInstrument(0)).GetPointByName("P2").m_ScreenCoordinate.Screen.X = 50;
            // The moved point must come back from the tool as 50, not the typed 30.
            Support.NextData(api);

            Assert.Equal(50, ((MeasureFlex)api.MeasureInstrument(0)).GetPointByName("P2").m_ScreenCoordinate.Screen.X);
        }

        [Fact]
        public void CreateStringsCarryTheirOwnPoints()
        {
            IxveMexRemoteAPI api = OfflinePro();
            CircleByCenter circle = new CircleByCenter(api);
            circle.Center.Screen.X = 100;
            circle.Center.Screen.Y = 110;
            circle.PointOnCircle.Screen.X = 150;
            circle.PointOnCircle.Screen.Y = 110;
            string create = circle.GetCreateDescriptionString(Coordinate.eType.Screen);
            // Coordinates are written as X/Y under the name of the point they belong to.
            Assert.Contains("|Center_Screen=100/110|", create);
            Assert.Contains("|PointOnCircle_Screen=150/110|", create);

            // the triangular ruler has no info label of its own
            TriangularRuler ruler = new TriangularRuler(api);
            Assert.DoesNotContain("InfoLabel_", ruler.GetCreateDescriptionString(Coordinate.eType.Screen));
            // Checked for both coordinate types, since the create string is built per type.
            Assert.DoesNotContain("InfoLabel_", ruler.GetCreateDescriptionString(Coordinate.eType.Absolute));
        }

        [Fact]
        public void TwoLinesHasItsMathAngle()
        {
            IxveMexRemoteAPI api = OfflinePro();
            // A new TwoLines starts with MathAngle 0.
            Assert.Equal(0, new TwoLines(api).MathAngle.Value);

            api.ReceiveString("MEASUREINSTRUMENT|Mode=data|GUID=T|Type=13|Name=T|a=30");
            // Data carrying an a=30 tag still leaves MathAngle at 0, so that tag is not read as
            // the math angle.
            Assert.Equal(0, ((TwoLines)api.MeasureInstrument(0)).MathAngle.Value);
        }
    }
}
