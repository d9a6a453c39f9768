/*
 * Describes an orthogonal-projection scale by two points A and B, a physical reference distance
 * with its unit, and line and handle colours. A, B and the colours are set through ScaleBase's
 * UpdateData, so changing them sends SCALE change messages. The distance value and unit are stored
 * locally and only travel in the add description. Update and GetDescriptionTagList each run the
 * ScaleBase version first and then handle this class's tags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.Scales
{
    // Orthogonal projection
    // ===========================================================
    // example description string:
    //
    //   Type=1|PhysicalDistanceValue=15|PhysicalDistanceUnit=mm|A=10/10|B=110/110|ColorLine=0|ColorHandle=0
    public class ScaleOrthogonal : ScaleBase
    {
        #region internal classes and constants - representing the tags in the descriptionstring
        /// <summary>
        /// The distance tags are PhysicalDistanceValue and PhysicalDistanceUnit in messages, while
        /// the matching properties are named ReferenceDistanceValue and ReferenceDistanceUnit.
        /// </summary>
        internal static class ID
        {
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
            public const string PhysicalDistanceValue = "PhysicalDistanceValue";
            public const string PhysicalDistanceUnit = "PhysicalDistanceUnit";
            public const string A = "A";
            public const string B = "B";
        }
        #endregion

        #region members

        private ScreenCoordinate m_A;
        private ScreenCoordinate m_B;
        private double m_ReferenceDistanceValue;
        private string m_ReferenceDistanceUnit;

        private Color m_ColorLine;
        private Color m_ColorHandle;

        #endregion

        #region Properties

        public ScreenCoordinate A
        {
            get 
            { 
                return this.m_A;
            }
            set
            {
                // Example: if A's screen part changes to 20/10 and its absolute part is unchanged,
                // this sends one "SCALE|Mode=change|CmdID=N|A_Screen=20/10" message.
                this.UpdateData(ID.A, this.m_A, value, ref this.m_A);
            }
        }
        public ScreenCoordinate B
        {
            get 
            { 
                return this.m_B;
            }
            set
            {
                this.UpdateData(ID.B, this.m_B, value, ref this.m_B);
            }
        }
        public double ReferenceDistanceValue
        {
            get
            {
                return this.m_ReferenceDistanceValue;
            } 
            // Stored without any message, unlike A, B and the colours; the same holds for
            // ReferenceDistanceUnit.
            set
            {
                this.m_ReferenceDistanceValue = value;
            }
        }
        public string ReferenceDistanceUnit
        {
            get
            {
                return this.m_ReferenceDistanceUnit;
            } 
            set
            {
                this.m_ReferenceDistanceUnit = value;
            }
        }


        public Color ColorLine
        {
            get
            {
                return this.m_ColorLine;
            }
            set
            {
                this.UpdateData(ID.ColorLine, this.m_ColorLine, value, ref this.m_ColorLine);
            }
        }
        public Color ColorHandle
        {
            get
            {
                return this.m_ColorHandle;
            }
            set
            {
                this.UpdateData(ID.ColorHandle, this.m_ColorHandle, value, ref this.m_ColorHandle);
            }
        }

        #endregion

        #region constructors / destructors
        /// <summary>
        /// Fields are written directly rather than through the setters, so construction sends no
        /// change messages.
        /// </summary>
        public ScaleOrthogonal( IxveMexRemoteAPI Parent )
            :base(Parent)
        {
            // root class properties
            this.m_Type = eType.OrthogonalProjection;

            // class properties
            this.m_A = new ScreenCoordinate( null, 0, 0, 0, 0);
            this.m_B = new ScreenCoordinate( null, 0, 0, 0, 0);
            this.m_ReferenceDistanceValue = 1.0;
            this.m_ReferenceDistanceUnit = "";
            this.m_ColorLine = Color.Blue;
            this.m_ColorHandle = Color.Blue;

        }
        #endregion

        #region public methods
        public override void Update(string[] Description)
        {
            // The base reads ShowReferencePermanently first; the remaining Property.Get calls fill
            // this class's fields by ref and send nothing.
            base.Update(Description);
            Property.Get( Description, ID.PhysicalDistanceValue, ref this.m_ReferenceDistanceValue );
            Property.Get( Description, ID.PhysicalDistanceUnit, ref this.m_ReferenceDistanceUnit );
            Property.Get( Description, ID.A, ref this.m_A );
            Property.Get( Description, ID.B, ref this.m_B );
            Property.Get( Description, ID.ColorLine, ref this.m_ColorLine );
            Property.Get( Description, ID.ColorHandle, ref this.m_ColorHandle );
        }
        public override void GetDescriptionTagList( Coordinate.eType CoordType, ref List<KeyValuePair<string,string>> Description )
        {
            // Base tags come first, giving the order Type, ShowReferencePermanently, then
            // distance, points and colours, as in the sample string above. CoordType is passed on
            // only with A and B.
            base.GetDescriptionTagList(CoordType, ref Description);
            Property.Add( Description, ID.PhysicalDistanceValue, this.ReferenceDistanceValue );
            Property.Add( Description, ID.PhysicalDistanceUnit, this.ReferenceDistanceUnit );
            Property.Add( Description, ID.A, this.A, CoordType);
            Property.Add( Description, ID.B, this.B, CoordType);
            Property.Add( Description, ID.ColorLine, this.ColorLine );
            Property.Add( Description, ID.ColorHandle, this.ColorHandle );
        }
        #endregion
        #region public methods overwritten
        public override string ToString()
        {
            return "Orthogonal Projection";
        }
        #endregion
    }
}
