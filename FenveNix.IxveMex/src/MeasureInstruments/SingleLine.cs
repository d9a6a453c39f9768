/*
 * Represents a straight measuring line between two screen points, A and B, with its length and
 * angle results, three colours, an offset setting and a measuring direction. Update reads all of
 * these from a description string array. GetDescriptionTagList writes back the colours, both
 * points, the offset and the direction, but not the results, and CoordinateChanged passes a
 * changed coordinate to A and B. Offset changes go through this class's own UpdateData overload,
 * which reports them to the parent as a change command.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.MeasureInstruments
{
    /// <summary>
    /// Defines a line type measure instrument. Measures the single length of a line.
    /// </summary>
    public class SingleLine : MeasureInstrument
    {
        /// <summary>
        /// Offsets travel as their enum names, both when written and when matched in Update, so
        /// renaming a member breaks reading older descriptions.
        /// </summary>
        public enum eOffset { OffsetNone, Offset0, Offset90, Offset180,	Offset270		}

        #region "Internal helpers"

        //
        // ##################  tag id's  ###################
        //
        internal static class ID
        {
            public const string GUID = "GUID";
            public const string A = "A";
            public const string B = "B";
            /// <summary>
            /// The length uses the key "d" even though the constant is named s.
            /// </summary>
            public const string s = "d";
            public const string a = "a";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
            public const string ColorStartHandle = "ColorStartHandle";
            public const string ColorEndHandle = "ColorEndHandle";
            public const string Offset = "Offset";
            public const string MeasureClockwise = "DirectionClockwise";
        }
        #endregion

        #region "Local variables"

        // coordinates
        private ScreenCoordinate	m_A, m_B;

        // measured results
        private MeasureValue	m_Length;
        private MeasureValue	m_Angle;

        // editable parameters
        private Color	m_ColorLine, m_ColorStartHandle, m_ColorEndHandle;
        /// <summary>
        /// Starts as OffsetNone, the enum default, until the constructor sets Offset90 through the
        /// property.
        /// </summary>
        private eOffset m_Offset;
        private bool m_MeasureClockwise;

        #endregion

        #region "Public functions"

        public ScreenCoordinate A { get { return m_A; }
      set { m_A = value; }
      }

        public ScreenCoordinate B { get { return m_B; }
      set { m_B = value; }
      }

        public MeasureValue	Length { get { return m_Length; } }
        public MeasureValue	Angle { get { return m_Angle; } }

        public Color ColorLine { get { return m_ColorLine; }
      set{ base.UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); }
      }

        public Color ColorStartHandle { get { return m_ColorStartHandle; }
      set { base.UpdateData(ID.ColorStartHandle, m_ColorStartHandle, value, ref m_ColorStartHandle); }
      }

        public Color ColorEndHandle { get { return m_ColorEndHandle; }
      set { base.UpdateData(ID.ColorEndHandle, m_ColorEndHandle, value, ref m_ColorEndHandle); }
      }

        public eOffset Offset { get { return m_Offset; }
      // Uses the eOffset overload of UpdateData declared at the end of this class.
      set { UpdateData(ID.Offset, m_Offset, value, ref m_Offset); } }

        public bool MeasureClockwise { get { return m_MeasureClockwise; }
      set { base.UpdateData(ID.MeasureClockwise, m_MeasureClockwise, value, ref m_MeasureClockwise); }
      }

        public SingleLine(IxveMexRemoteAPI Parent)
            : base(Parent)
        {
            m_Type = eType.SingleLine;

            // initialize
            m_A = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_B = new ScreenCoordinate(this, 0, 0, 0, 0);
            m_Length = new MeasureValue(0.0, "");
            m_Angle = new MeasureValue(0.0, "");

            // default values
            m_ColorLine = System.Drawing.Color.Black;
            m_ColorStartHandle = System.Drawing.Color.LightGreen;
            m_ColorEndHandle = System.Drawing.Color.DarkGreen;
            // Goes through the setter: m_Offset is still OffsetNone here, so the values differ and
            // a change command for this instrument is collected during construction.
            Offset = eOffset.Offset90;
            MeasureClockwise = false;
        }

        public override void Update(string[] Description)
        {
            base.Update(Description);

            // common
            Property.Get(Description, ID.ColorLine, ref m_ColorLine);
            Property.Get(Description, ID.ColorStartHandle, ref m_ColorStartHandle);
            Property.Get(Description, ID.ColorEndHandle, ref m_ColorEndHandle);

            // measurement-specific properties
            Property.Get(Description, ID.A, ref m_A);
            Property.Get(Description, ID.B, ref m_B);

            // The length is read from tag "d" through ID.s, and the angle from tag a.
            Property.Get(Description, ID.s, ref m_Length);
            Property.Get(Description, ID.a, ref m_Angle);
            Property.Get(Description, ID.MeasureClockwise, ref m_MeasureClockwise);

            string tmp = "";
            // The offset arrives as text and is compared with each enum name; text that matches
            // none leaves m_Offset unchanged, so "Offset90" selects Offset90 while "90" keeps the
            // previous value.
            Property.Get(Description, ID.Offset, ref tmp);
            if (tmp == eOffset.OffsetNone.ToString())
                m_Offset = eOffset.OffsetNone;
            if (tmp == eOffset.Offset0.ToString())
                m_Offset = eOffset.Offset0;
            if (tmp == eOffset.Offset90.ToString())
                m_Offset = eOffset.Offset90;
            if (tmp == eOffset.Offset180.ToString())
                m_Offset = eOffset.Offset180;
            if (tmp == eOffset.Offset270.ToString())
                m_Offset = eOffset.Offset270;
        }

        public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
        {
            base.GetDescriptionTagList(CoordType, ref Description);

            // common properties
            Property.Add(Description, ID.ColorLine, ColorLine);
            Property.Add(Description, ID.ColorStartHandle, ColorStartHandle);
            Property.Add(Description, ID.ColorEndHandle, ColorEndHandle);

            // measurement-specific properties
            Property.Add(Description, ID.A, A, CoordType);
            Property.Add(Description, ID.B, B, CoordType);

            // Written as the enum name so that the name comparison in Update reads it back.
            Property.Add(Description, ID.Offset, m_Offset.ToString());
            Property.Add(Description, ID.MeasureClockwise, MeasureClockwise);
        }

        public override void CoordinateChanged(Coordinate coord)
        {
            base.CoordinateChanged(coord);

            // Both endpoints are offered the changed coordinate, A first and then B.
            UpdateCoordinate(A, ID.A, ref coord);
            UpdateCoordinate(B, ID.B, ref coord);
        }

        public override string ToString()
        {
            return Name + "[" + ((int)Type).ToString()
                + "] (" + GUID
                + ") l=" + Length.ToString()
                + " a=" + Angle.ToString();
        }

        #endregion

        #region "Private/Internal functions"

        /// <summary>
        /// Stores NewValue and returns true only when it differs from OldValue; an equal value
        /// collects nothing and returns false. Example: changing Offset90 to Offset0 collects
        /// MEASUREINSTRUMENT|Mode=change|CmdID=&lt;next id&gt;|GUID=&lt;guid&gt;|Offset=Offset0.
        /// </summary>
        internal bool UpdateData(string TagID, eOffset OldValue, eOffset NewValue, ref eOffset NewSetValue)
        {
            if (OldValue != NewValue)
            {
                // The command is collected before the field is assigned, and each call takes a new
                // command id from the parent.
                m_Parent.CollectDataForWelmeVan("MEASUREINSTRUMENT|Mode=change|CmdID=" + m_Parent.GetNextCommandID().ToString()
                    + "|GUID=" + GUID + "|" + TagID + "=" + NewValue.ToString());

                NewSetValue = NewValue;
                return true;
            }
            return false;
        }

        #endregion
    }
}
