using System;
using System.Collections.Generic;
using FenveNix.IxveMex;

namespace FenveNix.IxveMex.MeasureInstruments
{
	/// <summary>
	/// Access to polyline measureinstrument
	/// </summary>
	public class Polyline : MultiPointBase
	{
		#region "Private variables"

        #region " Class ID (for the class description) "
        internal static class ID
        {
            /// <summary>
            /// Key for the total length in scale units, separate from the base class distance key
            /// d.
            /// </summary>
            public const string l = "l";
        }
        #endregion

		private MeasureValue m_Length;
		#endregion

		#region "Properties"
		/// <summary>
		/// Type of this measureinstrument
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public override MeasureInstrument.eType Type
		{
			get
			{
				// The type reported depends on MeasureDistanceToPoint, so switching that flag
				// changes the instrument type without changing m_Type.
				if (MeasureDistanceToPoint) return eType.PolylineDistToPoint;
				return eType.Polyline;
			}
		}
		/// <summary>
		/// Total length in scale-units (based on scale type of this measured area
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public MeasureValue Length
		{
			get { return m_Length; }
		}
		#endregion

		#region "Methods"
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent">Parent object as EngineAccess</param>
		/// <remarks></remarks>
		public Polyline(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			// Construction throws unless the parent reports the pro version.
			Parent.ThrowExceptionIfNotProVersion();

			m_Type = eType.Polyline;
			m_Length = new MeasureValue(0, "");
		}

		/// <summary>
		/// Updates all data in this object for the given array of description-lines.
		/// </summary>
		/// <param name="Description">Description of values as return by the engine</param>
		/// <remarks></remarks>
		public override void Update(string[] Description)
		{
			base.Update(Description);

			// The base class reads points and distance first, then the length is read on top.
			Property.Get(Description,ID.l, ref m_Length);
		}

		/// <summary>
		/// Returns a description of this screen-element which can be set to the engine
		/// </summary>
		/// <param name="CoordType">WHich type of coordinates are used for calculation</param>
		/// <param name="Description">Reference to the string-array which will containt the description after execution</param>
		/// <remarks></remarks>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			// No keys of its own; the length is a result from the engine and is not sent back.
			base.GetDescriptionTagList(CoordType, ref Description);
		}

		/// <summary>
		/// Function which is called every time one of the coordinates associated to this object has been changed.
		/// This can be used to override automatic coordinate conversion-calculations
		/// </summary>
		/// <param name="coord">Coordinate object which has been changed.</param>
		/// <remarks></remarks>
		public override void CoordinateChanged(Coordinate coord)
		{
			base.CoordinateChanged(coord);
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <remarks></remarks>
		public override string ToString()
		{
			// Output example: name, numeric type, GUID and the length, such as "l=12.5 mm".
			return Name + "[" + ((int)Type).ToString() + "] (" + GUID + ") " +
				"l=" + Length.ToString();
		}
		#endregion
	}
}
