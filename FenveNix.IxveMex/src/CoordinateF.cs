using System;
using System.Diagnostics;

namespace FenveNix.IxveMex
{
	/// <summary>
	/// Internal access-class for one set of measurement-system coordinates.
	/// </summary>
	/// <remarks></remarks>
	[DebuggerDisplay("{ToString()}")]
	public class CoordinateF
	{
		/// <summary>
		/// Type of coordinate-representation used
		/// </summary>
		/// <remarks></remarks>
		public enum eType
		{
			/// <summary>A coordinate on the measurement system</summary>
			CoordinateSystem,
		}

		#region "Private variables"
		/// <summary>
		/// Unlike Coordinate, setting X or Y here never notifies the parent element.
		/// </summary>
		internal MeasureValue m_X;
		internal MeasureValue m_Y;
		private eType m_Type;
		private ScreenElementBase m_ParentScreenElement;
		#endregion

		#region "Properties"
		/// <summary>
		/// X Coordinate
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public MeasureValue X
		{
			get { return m_X; }
			set { m_X = value; }
		}
		/// <summary>
		/// Y Coordinate
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public MeasureValue Y
		{
			get { return m_Y; }
			set { m_Y = value; }
		}
		/// <summary>
		/// Coordinate system type
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public eType Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}
		#endregion

		#region "Methods"
		internal ScreenElementBase ParentScreenElement
		{
			get { return m_ParentScreenElement; }
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="screenelement">Parent screen-element for which coordinate-values should be used</param>
		/// <param name="Type">Coordinate type of this pair of values</param>
		/// <remarks></remarks>
		public CoordinateF(ScreenElementBase screenelement, eType Type)
		{
			m_ParentScreenElement = screenelement;
			this.Type = Type;
			// Each axis gets its own zero value with an empty unit, so ToString does not fail on a
			// missing unit.
			X = new MeasureValue(0, "");
			Y = new MeasureValue(0, "");
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="screenelement">Parent screen-element for which coordinate-values should be used</param>
		/// <param name="Type">Coordinate type of this pair of values</param>
		/// <param name="X">X Value</param>
		/// <param name="Y">Y Value</param>
		/// <remarks></remarks>
		public CoordinateF(ScreenElementBase screenelement, eType Type, MeasureValue X, MeasureValue Y)
		{
			m_ParentScreenElement = screenelement;
			this.Type = Type;
			// The passed MeasureValue objects are stored by reference, so later changes to them
			// show through this coordinate.
			this.X = X;
			this.Y = Y;
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			switch( Type )
			{
				case eType.CoordinateSystem:
					return "(" + X.ToString() + " / " + Y.ToString() + ")  <coordinate system>";

				default:
					return X.ToString() + " / " + Y.ToString() + "  [???]";
			}
		}
		#endregion
	}
}
