/*
 * Keeps the client-side collection of measurement instruments and turns incoming IxveMex
 * description strings into instrument objects. Update splits a message on '|' and ignores it
 * unless its Mode tag is "data". It then looks the instrument up by its GUID tag and, if none
 * exists, builds one from the Type tag and stores it with Add. The instrument then reads its own
 * fields from the same parts. Every instrument created this way gets the parent API reference this
 * list was built with. Lookups by GUID or ExtID scan the list and return the first match or null,
 * while the indexer and Delete work on list positions.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using FenveNix.IxveMex.MeasureInstruments;

// This namespace contains all important classes for the remote API

namespace FenveNix.IxveMex
{
    /// <summary>
    /// List of measurement instruments
    /// </summary>
    internal class MeasureInstrumentList
    {
        /// <summary>
        /// Storage for measurement instruments
        /// </summary>
        private List<MeasureInstrument> m_MeasureInstrument;

        /// <summary>
        /// Reference to parent remote api class
        /// </summary>
        private IxveMexRemoteAPI m_remoteAPI;
        
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="remoteAPI">reference to remote api class</param>
        public MeasureInstrumentList(IxveMexRemoteAPI remoteAPI)
        {
            // Capacity 10 only preallocates; the list grows past ten entries as needed.
            m_MeasureInstrument = new List<MeasureInstrument>(10);
            // Handed to every instrument Update creates, so all of them share this list's parent
            // API.
            m_remoteAPI = remoteAPI;
        }

        /// <summary>
        /// Property
        /// returns a special measurement instrument by index
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public MeasureInstrument this[int i]
        {
            // Index is the list position, 0 to Count()-1; List<T> throws
            // ArgumentOutOfRangeException outside that range.
            get { return m_MeasureInstrument[i]; }
        }

        /// <summary>
        /// Get count of all measurement instruments
        /// </summary>
        /// <returns>count</returns>
        public int Count()
        {
            return m_MeasureInstrument.Count;
        }

        /// <summary>
        /// Add an measurement instrument
        /// </summary>
        /// <param name="measureinstrument">measurement instrument</param>
        public void Add(MeasureInstrument measureinstrument)
        {
            m_MeasureInstrument.Add(measureinstrument);
        }

        /// <summary>
        /// Delete an measurement instrument
        /// </summary>
        /// <param name="ID">interger identificator</param>
        public void Delete(int ID)
        {
            // Removes by list position, not by GUID or ExtID: with three items, Delete(0) drops
            // the first and the former items 1 and 2 become 0 and 1, so any positions a caller
            // holds shift down by one.
            m_MeasureInstrument.RemoveAt(ID);
        }

        /// <summary>
        /// Get an measurement instrument by its system identifier
        /// </summary>
        /// <param name="Guid">GUID</param>
        /// <returns>reference to MeasureInstrument, null if not found</returns>
        public MeasureInstrument MeasureInstrumentByGuid(string Guid)
        {
            // Scans in insertion order with ordinal string equality; if two instruments share a
            // GUID, the earlier one is returned.
            for (int i = 0; i < m_MeasureInstrument.Count; i++)
            {
                if (m_MeasureInstrument[i].GUID == Guid)
                    return m_MeasureInstrument[i];
            }
            // Update takes a null result to mean the instrument is new and must be created.
            return null;
        }

        /// <summary>
        /// Get an measurement instrument by its external identifier defined by calling application
        /// </summary>
        /// <param name="ExtID">string</param>
        /// <returns>reference to MeasureInstrument, null if not found</returns>
        public MeasureInstrument MeasureInstrumentByExtID(string ExtID)
        {
            // Same first-match scan as the GUID lookup, but on the caller-defined ExtID; a null
            // ExtID matches the first instrument whose ExtID is also null.
            for (int i = 0; i < m_MeasureInstrument.Count; i++)
            {
                if (m_MeasureInstrument[i].ExtID == ExtID)
                    return m_MeasureInstrument[i];
            }
            return null;
        }

        /// <summary>
        /// Update all measurement instruments with incoming data of measurement instruments passed by IxveMex
        /// </summary>
        /// <param name="Description">description of a measurement instrument</param>
        public void Update(string Description)
        {
            // Each part is one tag of the message; the Property helpers look up tags such as Mode,
            // GUID and Type in this array.
            string[] parts = Description.Split('|');
            // Messages with any other Mode are ignored here, so only data messages create or
            // refresh instruments.
            if (Property.GetString(parts, "Mode") == "data")
            {
                // An existing instrument with this GUID is refreshed in place, and no second
                // object is created for it.
                MeasureInstrument obj = MeasureInstrumentByGuid(Property.GetString(parts, "GUID"));
                if (obj == null)
                {
                    // create an appropriate object
                    MeasureInstrument.eType type = (MeasureInstrument.eType)Property.GetInt(parts, "Type");
                    // The numeric Type tag is cast to eType without a range check, so codes
                    // without a named member fall through to the default branch.
                    switch (type)
                    {
                        case MeasureInstrument.eType.TriangularRuler:
                            obj = new TriangularRuler(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CoordinateSystem:
                            obj = new CoordinateSystem(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.DoubleCrossHair:
                            obj = new DoubleCrossHair(m_remoteAPI);
                            break;
                        // Variants of one shape (plain, DistToPoint, Section, Part) share a single
                        // class, so the list cannot tell them apart by runtime type.
                        case MeasureInstrument.eType.CircleThreePoints:
                        case MeasureInstrument.eType.CircleThreePointsDistToPoint:
                        case MeasureInstrument.eType.CircleThreePointsSection:
                        case MeasureInstrument.eType.CircleThreePointsPart:
                            obj = new CircleBy3Points(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CircleDiameter:
                        case MeasureInstrument.eType.CircleDiameterDistToPoint:
                        case MeasureInstrument.eType.CircleDiameterSection:
                        case MeasureInstrument.eType.CircleDiameterPart:
                            obj = new CircleDiameter(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.CircleCenterRadius:
                        case MeasureInstrument.eType.CircleCenterRadiusDistToPoint:
                        case MeasureInstrument.eType.CircleCenterRadiusSection:
                        case MeasureInstrument.eType.CircleCenterRadiusPart:
                            obj = new CircleByCenter(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.InterpolationCircle:
                        case MeasureInstrument.eType.InterpolationCircleDistToPoint:
                        case MeasureInstrument.eType.InterpolationCircleSection:
                        case MeasureInstrument.eType.InterpolationCirclePart:
                            obj = new CircleInterpolation(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Ellipse:
                        case MeasureInstrument.eType.EllipseDistToPoint:
                            obj = new Ellipse(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Polyline:
                        case MeasureInstrument.eType.PolylineDistToPoint:
                            obj = new Polyline(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Polygon:
                        case MeasureInstrument.eType.PolygonDistToPoint:
                            obj = new Polygon(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.SingleLine:
                            obj = new SingleLine(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.Angle:
                            obj = new SimpleAngle(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.TwoLines:
                            obj = new TwoLines(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.DistPointToLine:
                            obj = new DistancePointToLine(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.AngleAtCircle:
                            obj = new AngleAtCircle(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.ThreeCircleCenterOffset:
                            obj = new ThreeCircleCenterOffset(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.MarkerPoint:
                            obj = new MarkerPoint(m_remoteAPI);
                            break;
                        case MeasureInstrument.eType.ConcentricCircles:
                            obj = new ConcentricCircles(m_remoteAPI);
                            break;
                        // Codes above 10000 with no earlier case become a generic MeasureFlex that
                        // keeps the raw code as its type, e.g. 10006 gives new MeasureFlex(api,
                        // 10006); codes at or below 10000 with no case leave obj null.
                        default:
                            if ((int)type > 10000)
                            {
                                obj = new MeasureFlex(m_remoteAPI, (int)type);
                            }
                            break;
                    }

                    // Only a newly created object is stored; an unknown type adds nothing to the
                    // list.
                    if (obj != null)
                        this.Add(obj);
                }
                // A new object is stored before its first Update and is then filled from the same
                // parts; for an unknown type the whole message is dropped.
                if (obj != null)
                    obj.Update(parts);
            }
        }
    }
}
