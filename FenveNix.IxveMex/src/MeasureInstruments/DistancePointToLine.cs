/*
 * Keeps a local copy of a point-to-line distance measurement: two line points P1 and P2, a point
 * X, and the results S and Distance. Update copies every tag back in after the base class has read
 * its own. GetDescriptionTagList writes the colors and the three input points after the base tags.
 * CoordinateChanged passes a changed coordinate to UpdateCoordinate for P1, P2 and X. Color
 * setters go through UpdateData with their tag name, while the point setters only swap the local
 * reference.
 */
using System.Collections.Generic;
using System.Drawing;
using System;

namespace FenveNix.IxveMex.MeasureInstruments
{
	public class DistancePointToLine : MeasureInstrument
	{
		/// <summary>
		/// Like P2 and X, the setter replaces the reference directly and does not call UpdateData.
		/// </summary>
		public ScreenCoordinate P1 { get { return m_P1; } set { m_P1 = value; } }
		public ScreenCoordinate P2 { get { return m_P2; } set { m_P2 = value; } }
		public ScreenCoordinate X { get { return m_X; } set { m_X = value; } }
		/// <summary>
		/// S and Distance have no setter and are never written by GetDescriptionTagList, so they
		/// change only when Update reads the S and d tags.
		/// </summary>
		public ScreenCoordinate S { get { return m_S; } }
		public MeasureValue Distance { get { return m_Distance; } }
		public Color ColorLine { get { return m_ColorLine; } set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); } }
		public Color ColorHandleLine { get { return m_ColorHandleLine; } set { UpdateData(ID.ColorHandleLine, m_ColorHandleLine, value, ref m_ColorHandleLine); } }
		public Color ColorHandleDistancePoint { get { return m_ColorHandleDistancePoint; } set { UpdateData(ID.ColorHandleDistancePoint, m_ColorHandleDistancePoint, value, ref m_ColorHandleDistancePoint); } }

		#region private data

		private ScreenCoordinate m_P1;
		private ScreenCoordinate m_P2;
		private ScreenCoordinate m_X;
		private ScreenCoordinate m_S;
		private MeasureValue m_Distance;
		private Color m_ColorLine;
		private Color m_ColorHandleLine;
		private Color m_ColorHandleDistancePoint;

		#endregion

		/// <summary>
		/// initialize a DistancePointToLine
		/// Please use WelmeVan.NewDistPointToLine to initialize this MeasureInstrument within WelmeVan.
		/// </summary>
		public DistancePointToLine(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			// The parent check runs before any field is set, so if it throws, no instrument is
			// built.
			Parent.ThrowExceptionIfNotProVersion();
			m_Type = eType.DistPointToLine;
			// All four points start at zero and are replaced once Update reads their tags.
			m_P1 = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_P2 = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_X = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_S = new ScreenCoordinate(this, 0, 0, 0, 0);
			m_Distance = new MeasureValue(0, "");
			// Defaults are written to the fields, not through the color setters, so these lines
			// call no UpdateData.
			m_ColorLine = Color.Red;
			m_ColorHandleLine = Color.Blue;
			m_ColorHandleDistancePoint = Color.Green;
		}


		/// <summary>
		/// Tag names shared by Update and GetDescriptionTagList, so a name changed here changes
		/// both what is written and what is read back.
		/// </summary>
		internal static class ID
		{
			public const string P1 = "P1";
			public const string P2 = "P2";
			public const string X = "X";
			public const string S = "S";
			public const string d = "d";

			// colors
			public const string ColorLine = "ColorLine";
			public const string ColorHandleLine = "ColorHandleLine";
			public const string ColorHandleDistancePoint = "ColorHandleDistancePoint";
		}

		public override void Update(string[] Description)
		{
			base.Update(Description);

			Property.Get(Description, ID.ColorLine, ref m_ColorLine);
			Property.Get(Description, ID.ColorHandleLine, ref m_ColorHandleLine);
			Property.Get(Description, ID.ColorHandleDistancePoint, ref m_ColorHandleDistancePoint);
			Property.Get(Description, ID.P1, ref m_P1);
			Property.Get(Description, ID.P2, ref m_P2);
			Property.Get(Description, ID.X, ref m_X);
			Property.Get(Description, ID.S, ref m_S);
			Property.Get(Description, ID.d, ref m_Distance);
		}

		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);

			Property.Add(Description, ID.ColorLine, ColorLine);
			Property.Add(Description, ID.ColorHandleLine, ColorHandleLine);
			Property.Add(Description, ID.ColorHandleDistancePoint, ColorHandleDistancePoint);
			// Points are written in the coordinate type the caller asks for; S and d are not
			// written.
			Property.Add(Description, ID.P1, P1, CoordType);
			Property.Add(Description, ID.P2, P2, CoordType);
			Property.Add(Description, ID.X, X, CoordType);
		}

		public override void CoordinateChanged(Coordinate coord)
		{
			base.CoordinateChanged(coord);

			// Only P1, P2 and X are compared with the changed coordinate; S is not.
			UpdateCoordinate(P1, ID.P1, ref coord);
			UpdateCoordinate(P2, ID.P2, ref coord);
			UpdateCoordinate(X, ID.X, ref coord);
		}

		public override string ToString()
		{
			// Gives text of the form Name[type number] (GUID) d=distance.
			return Name + "[" + ((int)Type).ToString() + "] (" + GUID
					+ ") d=" + Distance.ToString();
		}
	}
}
