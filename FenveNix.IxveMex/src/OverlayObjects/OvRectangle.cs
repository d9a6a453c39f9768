/*
 * Extends the ellipse with drawing flags for a cross, a plus, a diamond, an inner circle and an
 * outer circle, plus an inner grid of columns and rows, and sets its type to Rectangle. Each flag
 * and count has a setter that queues a change through UpdateData when the value differs. Update
 * and GetDescriptionTagList append these seven tags after the full OvEllipse chain. The create
 * string therefore lists the OverlayObject tags, the corners, the ellipse styling and then these.
 */
using System;
using System.Drawing;

namespace FenveNix.IxveMex.OverlayObjects
{
	public class OvRectangle : OvEllipse
	{
		public bool ShapeCross { get { return m_ShapeCross; } set { UpdateData(ID.ShapeCross, m_ShapeCross, value, ref m_ShapeCross); } }
		public bool ShapePlus { get { return m_ShapePlus; } set { UpdateData(ID.ShapePlus, m_ShapePlus, value, ref m_ShapePlus); } }
		public bool ShapeDiamond { get { return m_ShapeDiamond; } set { UpdateData(ID.ShapeDiamond, m_ShapeDiamond, value, ref m_ShapeDiamond); } }
		public bool ShapeInnerCircle { get { return m_ShapeInnerCircle; } set { UpdateData(ID.ShapeInnerCircle, m_ShapeInnerCircle, value, ref m_ShapeInnerCircle); } }
		public bool ShapeOuterCircle { get { return m_ShapeOuterCircle; } set { UpdateData(ID.ShapeOuterCircle, m_ShapeOuterCircle, value, ref m_ShapeOuterCircle); } }
		/// <summary>
		/// There is no range check: any int, including 0 or a negative value, is stored and sent
		/// when it differs from the current value.
		/// </summary>
		public int InnerGridCols { get { return m_InnerGridCols; } set { UpdateData(ID.InnerGridCols, m_InnerGridCols, value, ref m_InnerGridCols); } }
		public int InnerGridRows { get { return m_InnerGridRows; } set { UpdateData(ID.InnerGridRows, m_InnerGridRows, value, ref m_InnerGridRows); } }

		#region private data

		private bool m_ShapeCross;
		private bool m_ShapePlus;
		private bool m_ShapeDiamond;
		private bool m_ShapeInnerCircle;
		private bool m_ShapeOuterCircle;
		private int m_InnerGridCols;
		private int m_InnerGridRows;
		/// <summary>
		/// Hides OvEllipse.ID, so inside this class ID reaches only these seven tags; the inherited
		/// tags are still read and written by the base classes.
		/// </summary>
		internal static new class ID
		{
			public const string ShapeCross = "ShapeCross";
			public const string ShapePlus = "ShapePlus";
			public const string ShapeDiamond = "ShapeDiamond";
			public const string ShapeInnerCircle = "ShapeInnerCircle";
			public const string ShapeOuterCircle = "ShapeOuterCircle";
			public const string InnerGridCols = "InnerGridCols";
			public const string InnerGridRows = "InnerGridRows";
		}

		/// <summary>
		/// Please use NewOverlayRectangle to initialize this Rectangle
		/// </summary>
		public OvRectangle(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			// Runs last in the constructor chain, so Rectangle overwrites the Ellipse type set by
			// OvEllipse.
			m_Type = eType.Rectangle;
			// Fields are set directly, so no change is queued; the grid starts as one column by
			// one row.
			m_ShapeCross = false;
			m_ShapePlus = false;
			m_ShapeDiamond = false;
			m_ShapeInnerCircle = false;
			m_ShapeOuterCircle = false;
			m_InnerGridCols = 1;
			m_InnerGridRows = 1;
		}

		/// <summary>
		/// init key value array. first key is Type.
		/// </summary>
		/// <param name="Description">key/value "array"</param>
		public override void Update(string[] Description)
		{
			// The OverlayObject, OvRectangleBase and OvEllipse reads run first, so these flags are
			// read after the corners and styling.
			base.Update(Description);

			Property.Get(Description, ID.ShapeCross, ref m_ShapeCross);
			Property.Get(Description, ID.ShapePlus, ref m_ShapePlus);
			Property.Get(Description, ID.ShapeDiamond, ref m_ShapeDiamond);
			Property.Get(Description, ID.ShapeInnerCircle, ref m_ShapeInnerCircle);
			Property.Get(Description, ID.ShapeOuterCircle, ref m_ShapeOuterCircle);
			Property.Get(Description, ID.InnerGridCols, ref m_InnerGridCols);
			Property.Get(Description, ID.InnerGridRows, ref m_InnerGridRows);
		}

		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);

			Property.Add(Description, ID.ShapeCross, m_ShapeCross);
			Property.Add(Description, ID.ShapePlus, m_ShapePlus);
			Property.Add(Description, ID.ShapeDiamond, m_ShapeDiamond);
			Property.Add(Description, ID.ShapeInnerCircle, m_ShapeInnerCircle);
			Property.Add(Description, ID.ShapeOuterCircle, m_ShapeOuterCircle);
			Property.Add(Description, ID.InnerGridCols, m_InnerGridCols);
			Property.Add(Description, ID.InnerGridRows, m_InnerGridRows);
		}

		public override void CoordinateChanged(Coordinate coord)
		{
			// Adds nothing; corners are matched in OvRectangleBase.
			base.CoordinateChanged(coord);
		}

		public override string ToString()
		{
			// Same text as OvEllipse: type name, type number, GUID and Corner1's absolute
			// position, e.g. Rectangle [3] (GUID) P(10/20) for Corner1 at 10/20.
			return Type.ToString() + " [" + ((int)Type).ToString() + "] (" + GUID + ") P(" + Corner1.Absolute.X + "/" + Corner1.Absolute.Y + ")";
		}

		#endregion
	}
}
