/*
 * Abstract base for overlay objects placed at one screen coordinate, Position. Update,
 * GetDescriptionTagList and CoordinateChanged each call the OverlayObject version first and then
 * handle the Position tag. m_Type is left as None for derived constructors to set.
 */
using System;

namespace FenveNix.IxveMex.OverlayObjects
{
	public abstract class OvPointBase : OverlayObject
	{
		/// <summary>Position of the point</summary>
		public ScreenCoordinate Position { get { return m_Position; } set { m_Position = value; } }

		#region private stuff

		private ScreenCoordinate m_Position;

		internal static new class ID
		{
			public const string Position = "Position";
		}

		public OvPointBase(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			m_Type = eType.None;
			// The setter for Position swaps the reference without UpdateData; only
			// CoordinateChanged queues position changes.
			m_Position = new ScreenCoordinate(this, 0, 0, 0, 0);
		}

		/// <summary>
		/// init key value array. first key is Type.
		/// </summary>
		/// <param name="Description">key/value "array"</param>
		public override void Update(string[] Description)
		{
			base.Update(Description);
			Property.Get(Description, ID.Position, ref m_Position);
		}

		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);
			// Position is written in the coordinate type the caller asks for.
			Property.Add(Description, ID.Position, Position, CoordType);
		}

		public override void CoordinateChanged(Coordinate coord)
		{
			base.CoordinateChanged(coord);

			// Queues a change for Position only if the changed coordinate equals its screen or
			// absolute part.
			UpdateCoordinate(Position, ID.Position, ref coord);
		}

		public override string ToString()
		{
			return Type.ToString() + " [" + ((int)Type).ToString() + "] (" + GUID + ") P(" + m_Position.Absolute.X + "/" + m_Position.Absolute.Y + ")";
		}

		#endregion
	}
}
