/*
 * Abstract base for overlay shapes spanned by two screen coordinates, Corner1 and Corner2. It
 * reads and writes both corner tags after the OverlayObject ones. It passes a changed coordinate
 * to each corner through UpdateCoordinate. m_Type stays None for subclasses to set.
 */
using System;

namespace FenveNix.IxveMex.OverlayObjects
{
	public abstract class OvRectangleBase : OverlayObject
	{
		/// <summary>Top left corner of rectangle</summary>
		public ScreenCoordinate Corner1 { get { return m_Corner1; } set { m_Corner1 = value; } }
		/// <summary>
		/// Like Corner1, the setter swaps the reference and does not call UpdateData.
		/// </summary>
		public ScreenCoordinate Corner2 { get { return m_Corner2; } set { m_Corner2 = value; } }

		#region private data

		private ScreenCoordinate m_Corner1;
		private ScreenCoordinate m_Corner2;

		internal static new class ID
		{
			public const string Corner1 = "Corner1";
			public const string Corner2 = "Corner2";
		}

		public OvRectangleBase(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			m_Type = eType.None;
			m_Corner1 = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_Corner2 = new ScreenCoordinate(this, 0, 0, 0, 0);
		}

		/// <summary>
		/// init key value array. first key is Type.
		/// </summary>
		/// <param name="Description">key/value "array"</param>
		public override void Update(string[] Description)
		{
			base.Update(Description);
			Property.Get(Description, ID.Corner1, ref m_Corner1);
			Property.Get(Description, ID.Corner2, ref m_Corner2);
		}

		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);
			// Both corners are written in the coordinate type the caller asks for.
			Property.Add(Description, ID.Corner1, Corner1, CoordType);
			Property.Add(Description, ID.Corner2, Corner2, CoordType);
		}

		public override void CoordinateChanged(Coordinate coord)
		{
			base.CoordinateChanged(coord);

			// Each corner is checked on its own, so a coordinate that matches both queues two
			// changes, one per tag.
			UpdateCoordinate(Corner1, ID.Corner1, ref coord);
			UpdateCoordinate(Corner2, ID.Corner2, ref coord);
		}

		public override string ToString()
		{
			return Type.ToString() + " [" + ((int)Type).ToString() + "] (" + GUID + ") P(" + m_Corner1.Absolute.X + "/" + m_Corner1.Absolute.Y + ")";
		}
		#endregion
	}
}
