/*
 * Keeps the client-side collection of measuring instruments and keeps it in step with received
 * descriptions. Update splits a pipe-separated message and ignores it unless Mode is "data". It
 * then looks the instrument up by GUID. If none is found, it builds the matching subclass from the
 * numeric Type, appends it, and finally hands the same tokens to that instrument's own Update.
 * Removal and the indexer work by list position, while lookups from messages work by GUID.
 */
using System;
using System.Collections.Generic;

namespace FenveNix.IxveMex
{
    class MeasureInstrumentList
    {
        /// <summary>
        /// The capacity of 10 is only the starting size; the list grows as instruments are added.
        /// </summary>
        List<MeasureInstrument> m_MeasureInstrument;
        private IxveMexRemoteAPI m_remoteAPI;

        public MeasureInstrumentList(IxveMexRemoteAPI remoteAPI)
        {
            m_MeasureInstrument = new List<MeasureInstrument>(10);
            m_remoteAPI = remoteAPI;
        }

        /// <summary>
        /// Indexes by list position, not by GUID; an out-of-range index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public MeasureInstrument this[int i]
        {
            get { return m_MeasureInstrument[i]; }
        }

        public int Count()
        {
            return m_MeasureInstrument.Count;
        }

        public void Add(MeasureInstrument measureinstrument)
        {
            m_MeasureInstrument.Add(measureinstrument);
        }

        /// <summary>
        /// The argument is a list position, despite its name; removing shifts every later
        /// instrument down by one.
        /// </summary>
        public void Delete(int ID)
        {
            m_MeasureInstrument.RemoveAt(ID);
        }

        /// <summary>
        /// Linear scan that returns the first instrument whose GUID matches exactly, or null if
        /// there is none.
        /// </summary>
        public MeasureInstrument MeasureInstrumentByGuid(string Guid)
        {
            for (int i = 0; i < m_MeasureInstrument.Count; i++)
                if (m_MeasureInstrument[i].GUID == Guid)
                    return m_MeasureInstrument[i];
            return null;
        }

        /// <summary>
        /// update several values
        /// </summary>
        public void Update(string Description)
        {
            string[] Text = Description.Split('|');     //split description
            // The comparison is case-sensitive, so only the exact string "data" is processed; any
            // other mode, or a missing one, leaves the list untouched.
            if (Property.GetString(Text, "Mode") == "data")
            {
                MeasureInstrument objObj = MeasureInstrumentByGuid(Property.GetString(Text, "GUID"));

                // new measure instrument
                if (objObj == null)
                {
                    // The integer Type is cast to the enum; a value not listed below leaves objObj
                    // null, so nothing is added or updated.
                    MeasureInstrument.eType type = (MeasureInstrument.eType)Property.GetInt(Text, "Type");
                    switch (type)
                    {
                        case MeasureInstrument.eType.TriangularRuler:
                            objObj = new TriangularRuler(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CoordinateSystem:
                            objObj = new CoordinateSystem(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.DoubleCrossHair:
                            objObj = new DoubleCrossHair(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CircleCenterRadius:
                            objObj = new CircleByCenter(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CircleThreePoints:
                            objObj = new CircleBy3Points(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Ellipse:
                            objObj = new Ellipse(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.EllipseDistToPoint:
                            objObj = new EllipseDistToPoint(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Polyline:
                            objObj = new Polyline(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.PolylineDistToPoint:
                            objObj = new PolylineDistToPoint(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Polygon:
                            objObj = new Polygon(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.PolygonDistToPoint:
                            objObj = new PolygonDistToPoint(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CircleCenterRadiusDistToPoint:
                            objObj = new CircleByCenterDistToPoint(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CircleThreePointsDistToPoint:
                            objObj = new CircleBy3PointsDistToPoint(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.SingleLine:
                            objObj = new SingleLine(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Angle:
                            objObj = new SimpleAngle(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.TwoLines:
                            objObj = new TwoLines(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.DistPointToLine:
                            objObj = new DistancePointToLine(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.AngleAtCircle:
                            objObj = new AngleAtCircle(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.ThreeCircleCenterOffset:
                            objObj = new ThreeCircleCenterOffset(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.SectionCenterRadius:
                            objObj = new SectionByCenter(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.SectionThreePoints:
                            objObj = new SectionBy3Points(m_remoteAPI);
                            break;
                    }
                    // The new instrument is appended before it is filled, so it is already in the
                    // list when its Update runs.
                    if (objObj != null)
                        Add(objObj);
                }
                // Existing and newly created instruments both take their values from the same
                // split tokens.
                if (objObj != null) objObj.Update(Text);
            }
        }
    }
}
