/*
 * Keeps the scale most recently described by incoming data and offers a static command that
 * switches to a stored scale. Update parses a '|'-separated description through Property. It
 * creates a new ScaleBase subtype only when the reported Type differs from the current one, then
 * lets that object read the tags. Unit and ToString read from whatever object Update left in
 * place, and CurrentScale stays null until a data description creates one.
 */
namespace FenveNix.IxveMex.Scales
{
    #region using
    using System;
    using System.Text;
    #endregion

    public class Scale
    {
        #region Fields

        private IxveMexRemoteAPI m_remoteAPI = null;

        private ScaleBase m_CurrentScale = null;
        public ScaleBase CurrentScale
        {
            get
            {
                return m_CurrentScale;
            }
        }

        #endregion

        #region Konstructor
        public Scale(IxveMexRemoteAPI remoteAPI)
        {
            m_remoteAPI = remoteAPI;
            m_CurrentScale = null;
        }
        #endregion

        #region Methods

        public enum eStoredScale
        {
            Scale1 = 1,
            Scale2 = 2,
            Scale3 = 3,
            Scale4 = 4,
            Scale5 = 5,
            Scale6 = 6,
            Scale7 = 7,
            Scale8 = 8,
            Scale9 = 9,
            Scale10 = 10
        }

        /// <summary>
        /// Being static, this can be called without a Scale instance. It sends the stored-scale
        /// enum as its integer value and returns the command ID.
        /// </summary>
        public static int ActivateStoredScale(
            IxveMexRemoteAPI remoteAPI,
            eStoredScale StoredScaleID)
        {
            remoteAPI.ThrowExceptionIfNotProVersion();
            int CommandID = remoteAPI.GetNextCommandID();
            remoteAPI.CollectDataForWelmeVan(
                "APPLICATION|" +
                "Action=ActivateStoredScale|" +
                "StoredScaleID=" + ((int)StoredScaleID).ToString() + "|" +
                "CmdID=" + CommandID.ToString());
            return CommandID;
        }

        public string Unit()
        {
            // Only the orthogonal and perspective scales report a unit; any other type, or no
            // scale at all, yields an empty string.
            if (m_CurrentScale != null)
            {
                if (m_CurrentScale is ScaleOrthogonal)
                {
                    return ((ScaleOrthogonal)m_CurrentScale).ReferenceDistanceUnit;
                }
                if (m_CurrentScale is ScalePerspective)
                {
                    return ((ScalePerspective)m_CurrentScale).ReferenceDistanceUnit;
                }
            }
            return "";
        }

        public void Update(string Description)
        {
            string[] Part = Description.Split('|');
            // Descriptions whose Mode tag is not 'data' are ignored. A missing Type tag reads as 0
            // and is cast to eType.
            if (Property.GetString(Part, "Mode") == "data")
            {
                ScaleBase.eType Type = (ScaleBase.eType)Property.GetInt(Part, "Type");

                // Keeping the same object while the Type is unchanged lets its state carry over
                // between updates. A Type that matches no case keeps the previous object, if any,
                // and that object then reads these tags.
                if (m_CurrentScale == null || m_CurrentScale.Type != Type)
                {
                    switch (Type)
                    {
                        case ScaleBase.eType.OrthogonalProjection:
                            m_CurrentScale = new ScaleOrthogonal(m_remoteAPI);
                            break;
                        case ScaleBase.eType.PerspectiveProjection:
                            m_CurrentScale = new ScalePerspective(m_remoteAPI);
                            break;
                        case ScaleBase.eType.CoordinateSystem1:
                            m_CurrentScale = new ScaleCoordinateSystem1(m_remoteAPI);
                            break;
                        case ScaleBase.eType.CoordinateSystem2:
                            m_CurrentScale = new ScaleCoordinateSystem2(m_remoteAPI);
                            break;
                        case ScaleBase.eType.PolarCoordinates:
                            m_CurrentScale = new ScalePolarCoordinates(m_remoteAPI);
                            break;
                    }
                }
                if (m_CurrentScale != null)
                {
                    m_CurrentScale.Update(Part);
                }
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// While no scale has been received, this falls back to object's ToString, which returns
        /// the type name.
        /// </summary>
        public override string ToString()
        {
            if (m_CurrentScale != null)
            {
                return m_CurrentScale.ToString();
            }

            return base.ToString();
        }
        #endregion
    }
}
