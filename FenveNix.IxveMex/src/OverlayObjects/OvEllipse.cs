/*
 * Adds a color, a handle size, a handle style and a fill flag to the two-corner rectangle base,
 * and sets its type to Ellipse. Update and GetDescriptionTagList each run the base chain first and
 * then handle these four tags, so the description lists the base tags, then the corners, then
 * these. Each setter queues a change through UpdateData only when the new value differs from the
 * stored one.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace FenveNix.IxveMex.OverlayObjects
{
	public class OvEllipse : OvRectangleBase
	{
		/// <summary>
		/// Sent as one integer, R + 256*G + 65536*B, so the default red (255,0,0) goes out as 255.
		/// </summary>
		public Color Color { get { return m_Color; } set { UpdateData(ID.Color, m_Color, value, ref m_Color); } }
		public int HandleSize { get { return m_HandleSize; } set { UpdateData(ID.HandleSize, m_HandleSize, value, ref m_HandleSize); } }
		public ePointStyle HandleStyle { get { return m_HandleStyle; } set { UpdateData(ID.HandleStyle, m_HandleStyle, value, ref m_HandleStyle); } }
		public bool Filled { get { return m_Filled; } set { UpdateData(ID.Filled, m_Filled, value, ref m_Filled); } }

		#region private stuff

		private Color m_Color;
		private int m_HandleSize;
		private ePointStyle m_HandleStyle;
		private bool m_Filled;

		/// <summary>
		/// Hides the base ID class; Corner1 and Corner2 repeat the base tag strings, so both
		/// classes name the corners the same way.
		/// </summary>
		internal static new class ID
		{
			public const string Corner1 = "Corner1";
			public const string Corner2 = "Corner2";
			public const string HandleStyle = "HandleStyle";
			public const string Color = "Color";
			public const string HandleSize = "HandleSize";
			public const string Filled = "Filled";
		}

		public OvEllipse(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			// OvRectangle's constructor runs after this one and overwrites m_Type with Rectangle.
			m_Type = eType.Ellipse;
			m_HandleStyle = ePointStyle.Circle;
			// Defaults are written to the fields directly, so building an ellipse queues no change
			// for them.
			m_Color = Color.Red;
			m_HandleSize = 4;
			m_Filled = false;
		}

		/// <summary>
		/// init key value array. first key is Type.
		/// </summary>
		/// <param name="Description">key/value "array"</param>
		public override void Update(string[] Description)
		{
			base.Update(Description);

			Property.Get(Description, ID.Color, ref m_Color);
			Property.Get(Description, ID.HandleSize, ref m_HandleSize);
			Property.Get(Description, ID.HandleStyle, ref m_HandleStyle);
			Property.Get(Description, ID.Filled, ref m_Filled);
		}

		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);

			Property.Add(Description, ID.Color, Color);
			Property.Add(Description, ID.HandleSize, m_HandleSize);
			Property.Add(Description, ID.HandleStyle, m_HandleStyle);
			Property.Add(Description, ID.Filled, m_Filled);
		}

		public override void CoordinateChanged(Coordinate coord)
		{
			// Adds nothing to the base; corner changes are matched in
			// OvRectangleBase.CoordinateChanged.
			base.CoordinateChanged(coord);
		}

		public override string ToString()
		{
			return Type.ToString() + " [" + ((int)Type).ToString() + "] (" + GUID + ") P(" + Corner1.Absolute.X + "/" + Corner1.Absolute.Y + ")";
		}

		#endregion
	}
}
