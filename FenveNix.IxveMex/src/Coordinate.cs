using System;
using System.Diagnostics;

namespace FenveNix.IxveMex
{
	/// <summary>
	/// Internal access-class for one pair of coordinates of a given sort
	/// </summary>
	/// <remarks></remarks>
	[DebuggerDisplay("{ToString()}")]
	public class Coordinate
	{
		/// <summary>
		/// Coordinate types used with destinct handling /mathematical meaning (also used with internal implementation)
		/// </summary>
		/// <remarks></remarks>
		public enum eType
		{
			/// <summary>Screen coordinates</summary>
			Screen,
			/// <summary>Absolute coordinates on picture</summary>
			Absolute,
		}
		#region "Private variables"
		/// <summary>
		/// Fields are internal so code in this assembly can set values directly without firing
		/// CoordinateChanged.
		/// </summary>
		internal Int32 m_X;
		internal Int32 m_Y;
		private eType m_Type;
		private ScreenElementBase m_ParentScreenElement;

		#endregion

		#region "Properties"
		/// <summary>
		/// X Coordinate (pixel or whatever)
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Int32 X {
			get { return m_X; }
			set {
				// The parent is notified only when the value really changes, so assigning the same
				// number sends nothing to the engine.
				if (m_X != value) {
					m_X = value;
					// Without a parent element, for example the scale points created with null,
					// changes stay local.
					if (m_ParentScreenElement != null) m_ParentScreenElement.CoordinateChanged(this);
				}
			}
		}
		/// <summary>
		/// Y Coordinate (pixel or whatever)
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Int32 Y
		{
			get { return m_Y; }
			set
			{
				if (m_Y != value)
				{
					m_Y = value;
					if (m_ParentScreenElement != null) m_ParentScreenElement.CoordinateChanged(this);
				}
			}
		}
		/// <summary>
		/// Type of this pair of coordinates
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
		/// <param name="screenelement">Parent screen-element for which these coordinates are.</param>
		/// <param name="Type">Coordinate type of these coordinates</param>
		/// <remarks></remarks>
		public Coordinate(ScreenElementBase screenelement, eType Type)
		{
			m_ParentScreenElement = screenelement;
			this.Type = Type;
			// Assigning 0 to fields that are already 0 fires no notification, so construction
			// never calls back into the parent.
			X = 0;
			Y = 0;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="screenelement">Parent screen-element for which these coordinates are.</param>
		/// <param name="Type">Coordinate type of these coordinates</param>
		/// <param name="X">X Coordinate (pixel or whatever)</param>
		/// <param name="Y">Y Coordinate (pixel or whatever)</param>
		/// <remarks></remarks>
		public Coordinate(ScreenElementBase screenelement, eType Type, Int32 X, Int32 Y)
		{
			m_ParentScreenElement = screenelement;
			this.Type = Type;
			// Non-zero start values do call CoordinateChanged on the parent during construction,
			// possibly before the parent has finished its own constructor.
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
				case eType.Screen:
					return "(" + X.ToString() + " / " + Y.ToString() + ")  <screen>";

				case eType.Absolute:
					return "[" + X.ToString() + " / " + Y.ToString() + "]  <absolute>";

				default:
					// Reached only for a type value outside the declared enum members.
					return X.ToString() + " / " + Y.ToString() + "  [???]";
			}
		}
		#endregion
	}
}
