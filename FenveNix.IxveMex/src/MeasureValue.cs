using System;
using System.Diagnostics;

namespace FenveNix.IxveMex
{
	/// <summary>
	/// Class for storing floating-point values plus the unit that should be applied to the measurement
	/// </summary>
	/// <remarks></remarks>
	[DebuggerDisplay("{ToString()}")]
	public class MeasureValue
	{
		private Double m_Value;
		private String m_Unit;

		/// <summary>
		/// Value
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public double Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
		/// <summary>
		/// Unit used for this measurement value
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public string Unit
		{
			get { return m_Unit; }
			set { m_Unit = value; }
		}
		/// <summary>
		/// Constructor for a value of 0 without unit
		/// </summary>
		/// <remarks></remarks>
		public MeasureValue()
			: this(0d, "")
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value">Numerical value for the measurement</param>
		/// <param name="unit">Unit for the measurement</param>
		/// <remarks></remarks>
		public MeasureValue(Double value, String unit)
		{
			Value = value;
			Unit = unit;
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			// No space is inserted when the unit is empty, so a value of 3 with unit "" gives "3"
			// and with unit "mm" gives "3 mm". A null unit throws here.
			return Value.ToString() + (Unit.Length > 0 ? " " : "") + Unit;
		}
	}
}
