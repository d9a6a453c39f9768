/*
 * Models a generic IxveMex instrument whose points and measured values are named at run time
 * instead of being fixed fields. Its definition is built up by the Add... calls, which append
 * commands through AddInitRawData to two buffers. One buffer goes out once with the next
 * GetCreateDescriptionString and is then cleared; the other is kept for SaveToFile. Incoming data
 * reaches Update, which reads comma-separated PointList and ValueList tags, creates a
 * MeasureFlexPoint or MeasureFlexValue for each new name and fills it from its Point_ or Value_
 * tag. GetDescriptionTagList, CoordinateChanged and ToString walk those lists, while AddNewRawData
 * sends a change command to the parent at once instead of buffering it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Class for IxveMex's measurement tool "MeasureFlex"
    /// </summary>
    [DebuggerDisplay("{ToString()}")]
    public class MeasureFlex : MeasureInstrument
    {
        /// <summary>
        /// List of possible Flex types
        /// </summary>
        public static class FlexType
        {
            /// <summary>
            /// Every value here is above 10000, the threshold above which the list's Update builds
            /// a MeasureFlex for type codes that have no case of their own.
            /// </summary>
            public const int Plain = 0xFFFF;
            public const int ConcentricCircles = 10001;
            public const int DivideAngle_3_4 = 10002;
            public const int DivideAngle3 = 10003;
            public const int DivideAngle4 = 10004;
            public const int DivideAngle5 = 10005;
            public const int PoolBilliardTool = 10006;
            public const int GoldenRatio = 10007;
            public const int TwoConnectedCircles = 10008;
            public const int TriangleStack = 10009;
            public const int TetragonStack = 10010;
            public const int PentagonStack = 10011;
            public const int Triangle = 10017;
            public const int Quadrangle = 10018;
            public const int SplittedQuad = 10019;
            public const int Rectangle = 10020;
            public const int LineRatio = 10021;
        }

        /// <summary>
        /// Description tags
        /// </summary>
        internal static class ID
        {
            /// <summary>
            /// The value of this tag names the points, comma-separated; each name n is then read
            /// from tag Point_n.
            /// </summary>
            public const string PointList = "PointList";
            /// <summary>
            /// Comma-separated value names; each name n is then read from tag Value_n.
            /// </summary>
            public const string ValueList = "ValueList";
        }

        /// <summary>
        /// Type of measurement tool
        /// </summary>
        public override eType Type
        {
            // Returns the raw code given to the constructor, which may have no named eType member.
            get { return m_Type; }
        }

        /// <summary>
        /// Name of points (based on index of m_PointName)
        /// </summary>
        private string[] m_PointName;

        /// <summary>
        /// Name of measured values (based on index of m_ValueName)
        /// </summary>
        private string[] m_ValueName;

        /// <summary>
        /// List of point
        /// </summary>
        private List<MeasureFlexPoint> m_FlexPoints = new List<MeasureFlexPoint>();

        /// <summary>
        /// Value list
        /// </summary>
        public List<MeasureFlexValue> FlexValue
        {
            // Returns the live list, so callers see entries that later Update calls add.
            get { return this.m_FlexValues; }
        }

        /// <summary>
        /// Values list
        /// </summary>
        private List<MeasureFlexValue> m_FlexValues = new List<MeasureFlexValue>();

        /// <summary>
        /// Raw command
        /// </summary>
        private string m_RawData = "";

        /// <summary>
        /// Raw commandline pieces for saving a file
        /// </summary>
        private string m_RawDataForFile = "";

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="FlexType">Flex type</param>
        public MeasureFlex(IxveMexRemoteAPI Parent, int FlexType) : base(Parent)
        {
            // Only the type is set here, with no info label and no queued init data; this is the
            // form the list's Update creates for instruments reported by IxveMex.
            m_Type = (eType)FlexType;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="Parent">Parent object</param>
        /// <param name="FlexType">Flex type</param>
        /// <param name="InstrumentID">ID of instrument</param>
        /// <param name="InstrumentName">Name of instrument</param>
        public MeasureFlex(IxveMexRemoteAPI Parent, int FlexType, int InstrumentID, string InstrumentName) : base(Parent)
        {
            m_Type = (eType)FlexType;

            InfoLabel = new ScreenCoordinate(this, 160, 160, 0, 0);

            // Queued first, so these two entries come before any points or values added
            // afterwards, both in the create string and in the file text.
            AddInitRawData("InstrumentID=" + InstrumentID.ToString());
            AddInitRawData("VisibleName=" + InstrumentName);
        }

        /// <summary>
        /// Update properties
        /// </summary>
        /// <param name="Description">Measure description</param>
        public override void Update(string[] Description)
        {
            base.Update(Description);

            // child members
            string PointList = "";
            Property.Get(Description, ID.PointList, ref PointList);
            // A PointList of "A,B" gives names A and B, read from tags Point_A and Point_B; an
            // empty string splits into one empty name, which then gets a point of its own.
            m_PointName = PointList.Split(',');
            for (int i = 0; i < m_PointName.Length; i++)
            {
                // Existing points keep their object and only unseen names get a new point; names
                // dropped from the list stay in m_FlexPoints.
                if (GetPointByName(m_PointName[i]) == null)
                    m_FlexPoints.Add(new MeasureFlexPoint(this, m_PointName[i]));
                // The lookup cannot return null here because the line above added any missing
                // name; the field is passed by ref, so the tag's coordinate lands directly in the
                // point.
                Property.Get(Description, "Point_" + m_PointName[i], ref GetPointByName(m_PointName[i]).m_ScreenCoordinate);
            }

            string ValueList = "";
            Property.Get(Description, ID.ValueList, ref ValueList);
            m_ValueName = ValueList.Split(',');
            for (int i = 0; i < m_ValueName.Length; i++)
            {
                if (GetValueByName(m_ValueName[i]) == null)
                    m_FlexValues.Add(new MeasureFlexValue(this, m_ValueName[i]));
                // Same scheme as for points: tag Value_name fills the value's m_Value by ref.
                Property.Get(Description, "Value_" + m_ValueName[i], ref GetValueByName(m_ValueName[i]).m_Value);
            }
        }

        /// <summary>
        /// Create a list of properties which represents the current state of the instrument
        /// </summary>
        /// <param name="CoordType">Coordinate type for returning information for ScreenCoordinate value</param>
        /// <param name="Description">Property list</param>
        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            // Points
            for (int i = 0; i < m_FlexPoints.Count; i++)
            {
                // Points are written in the order their names first appeared, each in the
                // requested CoordType.
                Property.Add(Description, "Point_" + m_FlexPoints[i].m_Name, m_FlexPoints[i].m_ScreenCoordinate, CoordType);
            }

            // Values
            for (int i = 0; i < m_FlexValues.Count; i++)
            {
                // Each value becomes plain text made of the number, a space and the unit, e.g.
                // Value 3 with Unit u gives "3 u".
                Property.Add(Description, "Value_" + m_FlexValues[i].m_Name, m_FlexValues[i].m_Value.Value.ToString() + " " + m_FlexValues[i].m_Value.Unit);
            }
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            for (int i = 0; i < m_FlexPoints.Count; i++)
            {
                // coord goes by ref through each call in turn, so later points see what earlier
                // calls left in it.
                UpdateCoordinate(m_FlexPoints[i].m_ScreenCoordinate, "Point_" + m_FlexPoints[i].m_Name, ref coord);
            }
        }

        public override string ToString()
        {
            string s = Name + "[" + ((int)this.Type).ToString() + "] (" + this.GUID + ")";
            for (int i = 0; i < m_FlexValues.Count; i++)
            {
                // After the header, each measured value adds ";name=value" in list order.
                s += ";" + m_FlexValues[i].m_Name + "=" + m_FlexValues[i].m_Value.ToString();
            }
            return s;
        }

        /// <summary>
        /// Get point by name
        /// </summary>
        /// <param name="PointName">name of point</param>
        /// <returns>Coordinates</returns>
        public MeasureFlexPoint GetPointByName(string PointName)
        {
            for (int i = 0; i < m_FlexPoints.Count; i++)
            {
                // Exact, case-sensitive match where the first match wins; a null result is what
                // makes Update and PointCoordinate create a point.
                if (m_FlexPoints[i].m_Name == PointName)
                    return m_FlexPoints[i];
            }

            return null;
        }

        /// <summary>
        /// Get value by name
        /// </summary>
        /// <param name="ValueName">name of value</param>
        /// <returns>Value</returns>
        public MeasureFlexValue GetValueByName(string ValueName)
        {
            for (int i = 0; i < m_FlexValues.Count; i++)
            {
                if (m_FlexValues[i].m_Name == ValueName)
                    return m_FlexValues[i];
            }

            return null;
        }
        
        /// <summary>
        /// Get coordinates of the named point
        /// </summary>
        /// <param name="PointName">Name of point</param>
        /// <returns>Current coordinates</returns>
        public ScreenCoordinate PointCoordinate(string PointName)
        {
            // Never returns null: an unknown name gets a new zeroed point, which is appended and
            // then found by the second lookup.
            MeasureFlexPoint p = GetPointByName(PointName);

            if (p == null)
            {
                m_FlexPoints.Add(new MeasureFlexPoint(this, PointName));
                p = GetPointByName(PointName);
            }

            return p.m_ScreenCoordinate;
        }

        public void AddInitRawData(string data)
        {
            // For data "InstrumentID=5", m_RawData gains "AddValue=InstrumentID=5|" and the file
            // buffer gains "InstrumentID=5" plus a line break.
            m_RawData += "AddValue=" + data + "|";
            m_RawDataForFile += data + System.Environment.NewLine;
        }

        /// <summary>
        /// Create a description text which can be sent to IxveMex like a description block
        /// </summary>
        /// <param name="CoordType">Type of coordinates system</param>
        /// <returns>block of description</returns>
        public override string GetCreateDescriptionString(Coordinate.eType CoordType)
        {
            string s = base.GetCreateDescriptionString(CoordType) + m_RawData;
            // Clearing after use means the pending init data goes out with exactly one create
            // string, and a second call adds nothing from this class; m_RawDataForFile is kept.
            m_RawData = "";
            return s;
        }

        public void SaveToFile(string Filename)
        {
            // Writes every init entry added since construction, replacing any existing file of
            // that name.
            File.WriteAllText(Filename, m_RawDataForFile);
        }

        public void AddNewRawData(string data)
        {
            // Sent to the parent at once with a fresh command ID, Mode=change and this
            // instrument's GUID, rather than waiting in m_RawData.
            m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString() + "|GUID=" + this.GUID + "|AddValue=" + data);
        }

        public void AddPointByAbsoluteCoordinates(string Pointname, Point Position, Color PointColor)
        {
            // Pointname "A" at (10, 20) queues "Point=P/1/A/10/20/" followed by the integer from
            // Tools.IntFromColor.
            AddInitRawData("Point=P/1/" + Pointname + "/" + Position.X.ToString() + "/" + Position.Y.ToString() + "/" + Tools.IntFromColor(PointColor).ToString());
            // The point's local Screen coordinate is set at once, so it is known before IxveMex
            // reports any data for it.
            PointCoordinate(Pointname).Screen = new Coordinate(this, Coordinate.eType.Screen, Position.X, Position.Y);
        }
        

        public void AddPointByRelativeCoordinates(string Pointname, Point Position, Color PointColor)
        {
            // Same form as the absolute variant but with % after X and Y, and no local coordinate
            // is set.
            AddInitRawData("Point=P/1/" + Pointname + "/" + Position.X.ToString() + "%/" + Position.Y.ToString() + "%/" + Tools.IntFromColor(PointColor).ToString());
        }

        public void AddPointRelativeToPoints(string Pointname, string FromPointname, double RelativePosition, string ToPointname, Color PointColor)
        {
            AddInitRawData("Point=R/1/" + Pointname + "/" + FromPointname + "/" + RelativePosition.ToString() + "/" + ToPointname + "/" + Tools.IntFromColor(PointColor).ToString());
        }

        public void AddPointEqualToXYCoordinates(string Pointname, string PointNameForXCoordinate, string PointNameForYCoordinate, Color PointColor)
        {
            AddInitRawData("Point=R/1/" + Pointname + "/" + PointNameForXCoordinate + "/" + PointNameForYCoordinate + "/" + Tools.IntFromColor(PointColor).ToString());
        }

        public void AddPointOnLine(string PointName, string LineName, double MinValue, double MaxValue, double DefaultValue, Color PointColor)
        {
            // MinValue, MaxValue and DefaultValue follow the line name in that order, and the
            // color comes last.
            AddInitRawData("Point=CL/1/" + PointName + "/" + LineName + "/" + MinValue.ToString() + "/" + MaxValue.ToString() + "/" + DefaultValue.ToString() + "/" + Tools.IntFromColor(PointColor).ToString());
        }

        public void AddPointRelativeToTwoPointsByAbsoluteCoordinates(string Pointname, Point Position, string ReferencePoint1Name, string RefrencePoint2Name, Color PointColor)
        {
            AddInitRawData("Point=R2/1/" + Pointname + "/" + Position.X.ToString() + "/" + Position.Y.ToString() + "/" + ReferencePoint1Name + "/" + RefrencePoint2Name + "/" + Tools.IntFromColor(PointColor).ToString());
        }

        public void AddCircle( string CircleName, string CenterPointName,  string PointOnCircleName, Color CircleColor)
        {
            AddInitRawData("Circle=C/1/" + CircleName + "/" + CenterPointName + "/" + PointOnCircleName + "/" + Tools.IntFromColor(CircleColor).ToString());
        }

        public void AddEllipse( string EllipseName, string Center1PointName,  string Center2PointName,  string PointOnEllipseName, Color EllipseColor)
        {
            AddInitRawData("Ellipse=E/1/" + EllipseName + "/" + Center1PointName + "/" + Center2PointName + "/" + PointOnEllipseName + "/" + Tools.IntFromColor(EllipseColor).ToString());
        }

        public void AddLine( string LineName, string FromPointName, string ToPointName, Color LineColor)
        {
            AddInitRawData("Line=L/1/" + LineName + "/" + FromPointName + "/" + ToPointName + "/" + Tools.IntFromColor(LineColor).ToString());
        }

        public void AddLine( string LineName, string FromPointName, string ToPointName)
        {
            // Without a color, the command ends after ToPointName.
            AddInitRawData("Line=L/1/" + LineName + "/" + FromPointName + "/" + ToPointName);
        }

        public void AddInvisibleLine( string LineName, string FromPointName, string ToPointName)
        {
            AddInitRawData("Line=L/1/" + LineName + "/" + FromPointName + "/" + ToPointName);
        }

        public void AddAngle(string AngleValuename, string FromPointName, string OriginPointname, string ToPointName, string ClipboardDataFormatTemplate, string MeasureDataTableTemplate)
        {
            // Runs before anything is queued, so if it throws the buffers stay unchanged.
            m_Parent.ThrowExceptionIfNotProVersion();
            AddInitRawData("Value=a/1/V1/" + AngleValuename + "/" + FromPointName + "," + OriginPointname + "," + ToPointName + "/o/" + ClipboardDataFormatTemplate + "/" + MeasureDataTableTemplate + "/$000000/$0000FF");
        }

        public void AddlineLength( string UniqueLineLengthName, string VisibleLineLengthName, string LineName, Color TextColor)
        {
            // Supplies default clipboard and table templates and passes them to the full overload.
            AddlineLength(UniqueLineLengthName, VisibleLineLengthName, LineName, "<<NAME>>=<<VALUE>> <<AREAUNIT>>", "auto;unit", TextColor);
        }


        public void AddlineLength(string UniqueLineLengthName, string VisibleLineLengthName, string LineName, string ClipboardDataFormatTemplate, string MeasureDataTableTemplate, Color TextColor)
        {
            // Same check as in AddAngle, done before anything is queued.
            m_Parent.ThrowExceptionIfNotProVersion();
            AddInitRawData("Value=d/2/" + UniqueLineLengthName + "/Ll/" + VisibleLineLengthName + "/" + LineName + "/" + ClipboardDataFormatTemplate + "/" + MeasureDataTableTemplate + "/" + Tools.IntFromColor(TextColor).ToString());
        }
    }

    /// <summary>
    /// List of coordinates of a point
    /// </summary>
    public class MeasureFlexPoint
    {
        /// <summary>
        /// Name of a point
        /// </summary>
        public string m_Name = "";

        /// <summary>
        /// Coordinaes of a named point
        /// </summary>
        public ScreenCoordinate m_ScreenCoordinate;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="parent">parent object</param>
        public MeasureFlexPoint(MeasureInstrument parent, string Name)
        {
            // The name ties the point to its Point_ tag; m_ScreenCoordinate is a public field
            // because Update passes it by ref, which a property would not allow.
            m_Name = Name;
            // Starts at zero coordinates owned by the parent instrument until Update or a setter
            // fills it.
            m_ScreenCoordinate = new ScreenCoordinate(parent, 0, 0, 0, 0);
        }

    }

    /// <summary>
    /// List of values
    /// </summary>
    public class MeasureFlexValue
    {

        /// <summary>
        /// Name of a value
        /// </summary>
        public string m_Name = "";

        /// <summary>
        /// A value
        /// </summary>
        public MeasureValue m_Value;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="parent">parent object</param>
        public MeasureFlexValue(MeasureInstrument parent, string Name)
        {
            // m_Value is a field for the same reason as the point's coordinate: Update passes it
            // by ref to Property.Get.
            m_Name = Name;
            m_Value = new MeasureValue();
        }

    }

}
