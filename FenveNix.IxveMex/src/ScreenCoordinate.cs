using System;
using System.Diagnostics;

namespace FenveNix.IxveMex
{
	/// <summary>
	/// Internal access-class for storing different coordinate-system informations
	/// </summary>
	/// <remarks></remarks>
	[DebuggerDisplay("{ToString()}")]
	public class ScreenCoordinate
	{
		private Coordinate m_Screen;
		private Coordinate m_Absolute;
		private CoordinateF m_CoordinateSystem;

		/// <summary>
		/// Screen Coordinate (x/y) in pixels
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Coordinate Screen
		{
			get { return m_Screen; }
			set
			{
				// The first assignment creates a new Coordinate owned by this object; later
				// assignments copy X and Y into the existing one, so outside references to Screen
				// stay valid and the parent is notified of each changed axis.
				if (m_Screen == null) m_Screen = new Coordinate(value.ParentScreenElement, Coordinate.eType.Screen, value.X, value.Y);
				else
				{
					m_Screen.X = value.X;
					m_Screen.Y = value.Y;
				}
			}
		}
		/// <summary>
		/// Absolute Coordinate (x/y) in pixels
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Coordinate Absolute
		{
			get { return m_Absolute; }
			set
			{
				if (m_Absolute == null) m_Absolute = new Coordinate(value.ParentScreenElement, Coordinate.eType.Absolute , value.X, value.Y);
				else
				{
					m_Absolute.X = value.X;
					m_Absolute.Y = value.Y;
				}
			}
		}
		/// <summary>
		/// Coordinate system position (in field unit)
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public CoordinateF CoordinateSystem
		{
			get { return m_CoordinateSystem; }
			set
			{
				// Same pattern as Screen: once created, later assignments replace the X and Y
				// MeasureValue references of the existing CoordinateF.
				if (m_CoordinateSystem == null) m_CoordinateSystem = new CoordinateF(value.ParentScreenElement, CoordinateF.eType.CoordinateSystem, value.X, value.Y);
				else
				{
					m_CoordinateSystem.X = value.X;
					m_CoordinateSystem.Y = value.Y;
				}
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="measureinstrument">Parent object for which coordinates should be registered</param>
		/// <param name="ScreenX">Screen X position</param>
		/// <param name="ScreenY">Screen Y position</param>
		/// <param name="AbsX">Absolute X position</param>
		/// <param name="AbsY">Absolute Y position</param>
		/// <remarks></remarks>
		public ScreenCoordinate(ScreenElementBase measureinstrument, int ScreenX, int ScreenY, int AbsX, int AbsY)
		{
			Screen = new Coordinate(measureinstrument, Coordinate.eType.Screen, ScreenX, ScreenY);
			Absolute = new Coordinate(measureinstrument, Coordinate.eType.Absolute, AbsX, AbsY);
			// The coordinate system values start at zero with an empty unit until the engine
			// reports real ones.
			CoordinateSystem = new CoordinateF(measureinstrument,  CoordinateF.eType.CoordinateSystem, new MeasureValue(0, ""), new MeasureValue(0, ""));
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			return "(" + Screen.X.ToString() + " / " + Screen.Y.ToString() + ")  [" +
				Absolute.X.ToString() + " / " + Absolute.Y.ToString() + "]  <" +
				CoordinateSystem.X.ToString() + " / " + CoordinateSystem.Y.ToString() + ">";
		}

	}
}
