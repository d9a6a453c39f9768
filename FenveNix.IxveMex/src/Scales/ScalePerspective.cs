using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.Scales
{
	/// <summary>
	/// Scale for perspective
	/// </summary>
	public class ScalePerspective : ScaleBase
	{
		#region Properties
        /// <summary>
        /// Four screen points plus two physical reference distances, for PQ and for PR. Both are
        /// given in ReferenceDistanceUnit.
        /// </summary>
        private ScreenCoordinate m_P;
        private ScreenCoordinate m_Q;
        private ScreenCoordinate m_R;
        private ScreenCoordinate m_S;
        private double m_ReferenceDistancePQValue;
        private double m_ReferenceDistancePRValue;
        private string m_ReferenceDistanceUnit;
        private Color m_ColorLinePQ;
        private Color m_ColorLinePR;
        private Color m_ColorHandle;

		/// <summary>
		/// Returns and sets coordinate of point P
		/// </summary>
		public ScreenCoordinate P
		{
			get { return m_P; }
			// Only the point setters go through UpdateData. Distances, unit and colours are
			// assigned directly.
			set { UpdateData(ID.P, m_P, value, ref m_P); }
		}
		/// <summary>
		/// Returns and sets coordinate of point Q
		/// </summary>
		public ScreenCoordinate Q
		{
			get { return m_Q; }
			set { UpdateData(ID.Q, m_Q, value, ref m_Q); }
		}
		/// <summary>
		/// Returns and sets coordinate of point R
		/// </summary>
		public ScreenCoordinate R
		{
			get { return m_R; }
			set { UpdateData(ID.R, m_R, value, ref m_R); }
		}
		/// <summary>
		/// Returns and sets coordinate of point S
		/// </summary>
		public ScreenCoordinate S
		{
			get { return m_S; }
			set { UpdateData(ID.S, m_S, value, ref m_S); }
		}
		/// <summary>
		/// Returns and sets physical reference distance
		/// </summary>
		public double ReferenceDistancePQValue
		{
			get { return m_ReferenceDistancePQValue; }
			set { m_ReferenceDistancePQValue = value; }
		}
		/// <summary>
		/// Returns and sets physical reference distance
		/// </summary>
		public double ReferenceDistancePRValue
		{
			get { return m_ReferenceDistancePRValue; }
			set { m_ReferenceDistancePRValue = value; }
		}
		/// <summary>
		/// Returns and sets unit of physical reference distance
		/// </summary>
		public string ReferenceDistanceUnit
		{
			get { return m_ReferenceDistanceUnit; }
			set  { m_ReferenceDistanceUnit = value; }
		}
        /// <summary>
        /// Returns and sets color of line
        /// </summary>
        public Color ColorLinePQ
        {
            get { return m_ColorLinePQ; }
            set { m_ColorLinePQ = value; }
		}
        /// <summary>
        /// Returns and sets color of line
        /// </summary>
        public Color ColorLinePR
        {
            get { return m_ColorLinePR; }
            set { m_ColorLinePR = value; }
		}
        /// <summary>
        /// Returns and sets color of handle point
        /// </summary>
        public Color ColorHandle
        {
            get { return m_ColorHandle; }
            set { m_ColorHandle = value; }
        }

		#endregion
		#region Constructor
        /// <summary>
        /// Standard constructor, set default values
        /// </summary>
        public ScalePerspective(IxveMexRemoteAPI Parent) : base(Parent)
        {
			Parent.ThrowExceptionIfNotProVersion();
			m_Type = ScaleBase.eType.PerspectiveProjection;
			// The points get null as their first argument, where the measure instruments pass
			// this.
			m_P = new ScreenCoordinate(null, 0, 0, 0, 0);
			m_Q = new ScreenCoordinate(null, 0, 0, 0, 0);
			m_R = new ScreenCoordinate(null, 0, 0, 0, 0);
			m_S = new ScreenCoordinate(null, 0, 0, 0, 0);
			// Both reference distances default to 1, not 0. The unit starts empty.
			m_ReferenceDistancePQValue = 1;
			m_ReferenceDistancePRValue = 1;
			m_ReferenceDistanceUnit = "";
			m_ColorLinePQ = Color.Black;
            m_ColorLinePR = Color.Black;
            m_ColorHandle = Color.Black;
        }
		#endregion
		#region Public Interface
		/// <summary>
		/// Set properties
		/// </summary>
		public override void Update(string[] Description)
		{
			base.Update(Description);
			// The Reference… properties are exchanged under PhysicalDistance… keys. Keep both
			// names in mind when searching.
			Property.Get(Description, ID.PhysicalDistancePQValue, ref m_ReferenceDistancePQValue);
			Property.Get(Description, ID.PhysicalDistancePRValue, ref m_ReferenceDistancePRValue);
			Property.Get(Description, ID.PhysicalDistanceUnit, ref m_ReferenceDistanceUnit);
			Property.Get(Description, ID.P, ref m_P);
			Property.Get(Description, ID.Q, ref m_Q);
			Property.Get(Description, ID.R, ref m_R);
			Property.Get(Description, ID.S, ref m_S);
			Property.Get(Description, ID.ColorLinePQ, ref m_ColorLinePQ);
			Property.Get(Description, ID.ColorLinePR, ref m_ColorLinePR);
			Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
		}
		/// <summary>
		/// Get Description list
		/// </summary>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);
			// Every setting is written, including colours. This list matches what Update reads.
			Property.Add(Description, ID.PhysicalDistancePQValue, ReferenceDistancePQValue);
			Property.Add(Description, ID.PhysicalDistancePRValue, ReferenceDistancePRValue);
			Property.Add(Description, ID.PhysicalDistanceUnit, ReferenceDistanceUnit);
			Property.Add(Description, ID.P, P, CoordType);
			Property.Add(Description, ID.Q, Q, CoordType);
			Property.Add(Description, ID.R, R, CoordType);
			Property.Add(Description, ID.S, S, CoordType);
			Property.Add(Description, ID.ColorLinePQ, ColorLinePQ);
			Property.Add(Description, ID.ColorLinePR, ColorLinePR);
			Property.Add(Description, ID.ColorHandle, ColorHandle);
		}
		/// <summary>
		/// Generates a string representing the scale
		/// </summary>
		/// <returns>String</returns>
		public override string ToString()
		{
			// Fixed text. It contains no points or values.
			return "Perspektive Projection";
		}
		#endregion
		#region define constants
		/// <summary>
		/// Exchange keys. The property names differ from the key names for the distances.
		/// </summary>
		internal static class ID
		{
			public const string PhysicalDistancePQValue = "PhysicalDistancePQValue";
			public const string PhysicalDistancePRValue = "PhysicalDistancePRValue";
			public const string PhysicalDistanceUnit = "PhysicalDistanceUnit";
	
			public const string ColorLinePQ = "ColorLinePQ";
			public const string ColorLinePR = "ColorLinePR";
			public const string ColorHandle = "ColorHandle";

			public const string P = "P";
			public const string Q = "Q";
			public const string R = "R";
			public const string S = "S";
		}
		#endregion
	}
}
