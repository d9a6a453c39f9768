/*
 * Tracks the scale currently active for the remote API and rebuilds it from pipe-separated
 * descriptions. Update decides which ScaleBase subtype should exist, creating a new one only when
 * the type changes, and then passes the split properties on to it. Unit and ToString read from
 * whatever scale is current and fall back when there is none.
 */
using System;
using System.Text;

using System.Diagnostics;

namespace FenveNix.IxveMex
{
    public class Scale
    {
        private IxveMexRemoteAPI m_remoteAPI;

        /// <summary>
        /// Null means no scale. Unit then returns an empty string and ToString the object default.
        /// </summary>
        private FenveNix.IxveMex.ScaleBase m_CurrentScale;
        public ScaleBase CurrentScale
        {
            get { return m_CurrentScale; }
        }

        public Scale(IxveMexRemoteAPI remoteAPI)
        {
            m_remoteAPI = remoteAPI;
            m_CurrentScale = null;
        }

        public string Unit()
        {
            if (m_CurrentScale != null)
            {
                if (m_CurrentScale is ScaleOrthogonal)
                {
                    return ((ScaleOrthogonal)m_CurrentScale).ReferenceDistanceUnit;
                }
                else if (m_CurrentScale is ScalePerspective)
                {
                    return ((ScalePerspective)m_CurrentScale).ReferenceDistanceUnit;
                }
            }
            return "";
        }

        public void Update(string Description)
        {
            string[] PropertiesArray = Description.Split('|');
            string Mode = Property.GetString(PropertiesArray, "Mode");
            Debug.WriteLine("UPDATE SCALE: " + Description);
            // Only Mode=data descriptions are applied. Any other mode changes nothing.
            if (Mode == "data")
            {
                ScaleBase.eType ScaleType = (ScaleBase.eType)Property.GetInt(PropertiesArray, "Type");
                // An existing scale of the same type is kept and updated in place, so values it
                // holds survive. A type change discards it.
                if (m_CurrentScale == null || m_CurrentScale.Type != ScaleType)
                {
                    switch (ScaleType)
                    {
                        case ScaleBase.eType.OrthogonalProjection:
                            m_CurrentScale = new ScaleOrthogonal(m_remoteAPI);
                            break;
                        case ScaleBase.eType.PerspectiveProjection:
                            m_CurrentScale = new ScalePerspective(m_remoteAPI);
                            break;
                        // CoordinateSystem clears the scale, and the null check below then skips
                        // the update.
                        case ScaleBase.eType.CoordinateSystem:
                            m_CurrentScale = null;
                            break;
                        // An unlisted type leaves the current scale as it was, and the description
                        // is still applied to it.
                        default:
                            break;
                    }
                }
                if (m_CurrentScale != null)
                {
                    m_CurrentScale.Update(PropertiesArray);
                }
            }
        }

        public override string ToString()
        {
            if (m_CurrentScale != null)
            {
                return m_CurrentScale.ToString();
            }
            else
            {
                return base.ToString();
            }
        }

    }
}
