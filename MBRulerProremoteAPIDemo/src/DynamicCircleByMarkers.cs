/*
 * Keeps a figure on screen in step with three marker points that the user names, each time Update
 * is called. Update finds the markers by Name in the remote API's instrument list. In the Pro
 * version it finds or creates one three-point circle tagged with a fixed ExtID, puts its points on
 * the markers' screen positions, styles it and locks it. In any other version it draws the
 * triangle A-B, B-C, C-A as three lines with ExtIDs numbered 0 to 2. If any marker is missing, the
 * tagged circle or lines are deleted instead. Because each run looks the shapes up again by ExtID,
 * repeated calls adjust the same shapes rather than adding new ones.
 */
using System;
using FenveNix.IxveMex;
using System.Drawing;

namespace MB_RulerPro_remote_API_Demo
{
    class DynamicCircleByMarkers
    {
        IxveMexRemoteAPI m_remoteAPI;
        /// <summary>
        /// Marker names supplied by the caller and matched exactly against instrument names on
        /// every Update.
        /// </summary>
        string m_PointAName;
        string m_PointBName;
        string m_PointCName;

        FenveNix.IxveMex.MeasureInstruments.CircleBy3Points m_Circle;
        FenveNix.IxveMex.MeasureInstruments.MarkerPoint m_PointA, m_PointB, m_PointC;
        /// <summary>
        /// Edges are kept in the order A-B, B-C, C-A; entries are fetched again by ExtID on every
        /// Update, so the array only holds the current call's shapes.
        /// </summary>
        FenveNix.IxveMex.MeasureInstruments.SingleLine[] m_Triangle = new FenveNix.IxveMex.MeasureInstruments.SingleLine[3];

        public DynamicCircleByMarkers(IxveMexRemoteAPI remoteapi, string PointA, string PointB, string PointC)
        {
            m_remoteAPI = remoteapi;
            m_Triangle = new FenveNix.IxveMex.MeasureInstruments.SingleLine[3];
            m_PointAName = PointA;
            m_PointBName = PointB;
            m_PointCName = PointC;
        }

        /// <summary>
        /// Scans the instruments by index and returns the first whose Name equals the given text
        /// (case-sensitive ordinal comparison), or null when none does; the count is read again on
        /// each pass, and a match that is not a MarkerPoint makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public FenveNix.IxveMex.MeasureInstruments.MarkerPoint GetMarkerPointByName(string MarkerName)
        {
            for (int i = 0; i < m_remoteAPI.MeasureInstrumentCount(); i++)
            {
                if (m_remoteAPI.MeasureInstrument(i).Name.Equals(MarkerName))
                    return (FenveNix.IxveMex.MeasureInstruments.MarkerPoint)m_remoteAPI.MeasureInstrument(i);
            }
            return null;
        }


        /// <summary>
        /// Same scan as the marker lookup but matches on ExtID; a match of another instrument type
        /// makes the cast throw.
        /// </summary>
        FenveNix.IxveMex.MeasureInstruments.CircleBy3Points GetCircleByExtID(string ExtID)
        {
            for (int i = 0; i < m_remoteAPI.MeasureInstrumentCount(); i++)
            {
                if (m_remoteAPI.MeasureInstrument(i).ExtID.Equals(ExtID))
                    return (FenveNix.IxveMex.MeasureInstruments.CircleBy3Points)m_remoteAPI.MeasureInstrument(i);
            }
            return null;
        }

        FenveNix.IxveMex.MeasureInstruments.SingleLine GetLineByExtID(string ExtID)
        {
            for (int i = 0; i < m_remoteAPI.MeasureInstrumentCount(); i++)
            {
                if (m_remoteAPI.MeasureInstrument(i).ExtID.Equals(ExtID))
                    return (FenveNix.IxveMex.MeasureInstruments.SingleLine)m_remoteAPI.MeasureInstrument(i);
            }
            return null;
        }



        /// <summary>
        /// Can be called again and again: shapes are found by their ExtIDs, so moving a marker and
        /// calling again moves the existing shapes instead of creating copies.
        /// </summary>
        public void Update()
        {
            // check if all markers exist
            m_PointA = GetMarkerPointByName(m_PointAName);
            m_PointB = GetMarkerPointByName(m_PointBName);
            m_PointC = GetMarkerPointByName(m_PointCName);

            if (m_remoteAPI.VersionType == FenveNix.IxveMex.Application.ApplicationData.eVersionType.Pro)
            {
                if ((m_PointA != null) && (m_PointB != null) && (m_PointC != null))
                {
                    bool IsNewCircle = false;
                    // Circle exists ?
                    m_Circle = GetCircleByExtID("UNIQUE_DynamicCircle");
                    // A circle built here does not yet appear in the host application; it is set
                    // up first and added by CreateNew at the end of this branch.
                    if (m_Circle == null)
                    {
                        // create new circle
                        m_Circle = new FenveNix.IxveMex.MeasureInstruments.CircleBy3Points(m_remoteAPI);
                        m_Circle.ExtID = "UNIQUE_DynamicCircle";
                        IsNewCircle = true;
                    }

                    // update points
                    m_Circle.PointOnCircle[0].Screen.X = m_PointA.P.Screen.X;
                    m_Circle.PointOnCircle[0].Screen.Y = m_PointA.P.Screen.Y;
                    m_Circle.PointOnCircle[1].Screen.X = m_PointB.P.Screen.X;
                    m_Circle.PointOnCircle[1].Screen.Y = m_PointB.P.Screen.Y;
                    m_Circle.PointOnCircle[2].Screen.X = m_PointC.P.Screen.X;
                    m_Circle.PointOnCircle[2].Screen.Y = m_PointC.P.Screen.Y;

                    // set circle appearance
                    m_Circle.Mode = FenveNix.IxveMex.MeasureInstruments.CircleBase.eMode.Normal;
                    m_Circle.ColorLine = Color.Blue;
                    m_Circle.InfoLabel.Screen.X = m_Circle.Center.Screen.X;
                    m_Circle.InfoLabel.Screen.Y = m_Circle.Center.Screen.Y;
                    m_Circle.VisibleElementsInInfoField = "r;radius;1;unit"; // only radius
                    m_Circle.Enabled = false;   // lock for further movement

                    // Only a new circle is passed to CreateNew; an existing circle is changed just
                    // by the property writes above.
                    if (IsNewCircle)
                        m_Circle.CreateNew(Coordinate.eType.Screen);
                }
                else // delete circle
                {
                    // With at least one marker missing, only the circle carrying the fixed ExtID
                    // is removed; the markers themselves are left alone.
                    m_Circle = GetCircleByExtID("UNIQUE_DynamicCircle");
                    if (m_Circle != null)
                    {
                        m_remoteAPI.Delete(m_Circle);
                        m_Circle = null;
                    }
                }
            }
            else // LITE version
            {
                if ((m_PointA != null) && (m_PointB != null) && (m_PointC != null))
                {
                    // Line i gets the ExtID "UNIQUE_DynamicLine_" plus i, so the three lines end
                    // in _0, _1 and _2.
                    for (int i = 0; i < 3; i++)
                    {
                        bool IsNewLine = false;
                        m_Triangle[i] = GetLineByExtID("UNIQUE_DynamicLine_" + i.ToString());
                        if (m_Triangle[i] == null)
                        {
                            m_Triangle[i] = new FenveNix.IxveMex.MeasureInstruments.SingleLine(m_remoteAPI);
                            m_Triangle[i].ExtID = "UNIQUE_DynamicLine_" + i.ToString();
                            IsNewLine = true;
                        }

                        // Each case joins one pair of markers: case 0 joins A to B, case 1 joins B
                        // to C, and case 2 joins C back to A, which closes the triangle.
                        switch (i)
                        {
                            case 0:
                                m_Triangle[i].A.Screen.X = m_PointA.P.Screen.X;
                                m_Triangle[i].A.Screen.Y = m_PointA.P.Screen.Y;
                                m_Triangle[i].B.Screen.X = m_PointB.P.Screen.X;
                                m_Triangle[i].B.Screen.Y = m_PointB.P.Screen.Y;
                                break;
                            case 1:
                                m_Triangle[i].A.Screen.X = m_PointB.P.Screen.X;
                                m_Triangle[i].A.Screen.Y = m_PointB.P.Screen.Y;
                                m_Triangle[i].B.Screen.X = m_PointC.P.Screen.X;
                                m_Triangle[i].B.Screen.Y = m_PointC.P.Screen.Y;
                                break;
                            case 2:
                                m_Triangle[i].A.Screen.X = m_PointC.P.Screen.X;
                                m_Triangle[i].A.Screen.Y = m_PointC.P.Screen.Y;
                                m_Triangle[i].B.Screen.X = m_PointA.P.Screen.X;
                                m_Triangle[i].B.Screen.Y = m_PointA.P.Screen.Y;
                                break;
                        }

                        // set line appearance
                        m_Triangle[i].DrawInfoLabel = false;
                        m_Triangle[i].ColorLine = Color.Blue;
                        m_Triangle[i].Enabled = false;   // lock for further movement

                        // As with the circle, CreateNew is called only for a line built in this
                        // call.
                        if (IsNewLine)
                            m_Triangle[i].CreateNew(Coordinate.eType.Screen);
                    }
                }
                else // delete all lines
                {
                    // Each of the three numbered lines is looked up and deleted on its own, so
                    // lines that are already gone are just skipped.
                    for (int i = 0; i < 3; i++)
                    {
                        m_Triangle[i] = GetLineByExtID("UNIQUE_DynamicLine_" + i.ToString());
                        if (m_Triangle[i] != null)
                        {
                            m_remoteAPI.Delete(m_Triangle[i]);
                            m_Triangle[i] = null;
                        }
                    }
                }
            } // if LITE version
        }
    }
}
