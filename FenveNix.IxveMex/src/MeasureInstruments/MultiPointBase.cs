using System;
using System.Drawing;
using System.Collections.Generic;
using FenveNix.IxveMex;


namespace FenveNix.IxveMex.MeasureInstruments
{
	/// <summary>
	/// Access prototype class for multi-point measure-instruments
	/// </summary>
	public abstract class MultiPointBase : MeasureInstrument
	{
		#region "Private variables"

        #region " Class ID (for the class description) "
        internal static class ID
        {
            public const string PointCount = "PointCount";
            /// <summary>
            /// Format for the numbered point keys, giving Point1, Point2 and so on; numbering
            /// starts at 1.
            /// </summary>
            public const string PointX = "Point{0:g}";
            public const string MeasureDistanceToPoint = "MeasureDistanceToPoint";
            public const string DistancePoint = "DistancePoint";
            public const string d = "d";
            public const string ColorLine = "ColorLine";
            public const string ColorHandle = "ColorHandle";
        }
        #endregion

		private List<ScreenCoordinate> m_Point;
		/// <summary>
		/// Stays at its default 0 until the engine sends the d key.
		/// </summary>
		private double m_Distance;
		private bool m_MeasureDistanceToPoint;
		private ScreenCoordinate m_DistancePoint;
		private Color m_ColorLine;
		private Color m_ColorHandle;
		#endregion

		#region "Properties"
		/// <summary>
		/// List of reference points used for the measurement
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public List<ScreenCoordinate> Point
		{
			get { return m_Point; }
		}
		/// <summary>
		/// Total distance along all polyline-segements
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public double Distance
		{
			get { return m_Distance; }
		}
		/// <summary>
		/// 'True', if distance to a given point should be measured
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool MeasureDistanceToPoint
		{
			get { return m_MeasureDistanceToPoint; }
			set { m_MeasureDistanceToPoint = value; }
		}
		/// <summary>
		/// Distance of this point to the polyline is given (if any, otherwise Distance = negative value)
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public ScreenCoordinate DistancePoint
		{
			get { return m_DistancePoint; }
			set { m_DistancePoint = value; }
		}
		/// <summary>
		/// Color used to draw the measurement
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color ColorLine
		{
			get { return m_ColorLine; }
			set { UpdateData(ID.ColorLine, m_ColorLine, value, ref m_ColorLine); }
		}
		/// <summary>
		/// Color used to draw handles
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color ColorHandle
		{
			get { return m_ColorHandle; }
			set { UpdateData(ID.ColorHandle, m_ColorHandle, value, ref m_ColorHandle); }
		}
		#endregion

		#region "Methods"
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent">Parent object as EngineAccess</param>
		/// <remarks></remarks>
		public MultiPointBase(IxveMexRemoteAPI Parent)
			: base(Parent)
		{
			// 10 is only the initial list capacity; the list grows or shrinks to PointCount in
			// Update.
			m_Point = new List<ScreenCoordinate>(10);
			m_ColorLine = Color.Red;
			m_ColorHandle = Color.Blue;

			m_MeasureDistanceToPoint = false;
			m_DistancePoint = new ScreenCoordinate(this, 0, 0, 0, 0);
		}

		/// <summary>
		/// Updates all data in this object for the given array of description-lines.
		/// </summary>
		/// <param name="Description">Description of values as return by the engine</param>
		/// <remarks></remarks>
		public override void Update(string[] Description)
		{
			base.Update(Description);
			int count = 0;

			// If PointCount is absent, count stays 0 and all existing points are removed.
			Property.Get(Description, ID.PointCount, ref count);
			Property.Get(Description, ID.ColorLine, ref m_ColorLine);
			Property.Get(Description, ID.ColorHandle, ref m_ColorHandle);
			// Existing ScreenCoordinate objects are kept and only extra ones are added or removed
			// at the end, so references held by callers to surviving points stay valid.
			if (count > m_Point.Count)
			{
				while (count > m_Point.Count) m_Point.Add(new ScreenCoordinate(this, 0, 0, 0, 0));
			}
			else
			{
				while (count < m_Point.Count) m_Point.RemoveAt(m_Point.Count - 1);
			}
			// One temporary coordinate is reused for every point; its values are copied into the
			// kept points instead of replacing them.
			ScreenCoordinate sc = new ScreenCoordinate(this, 0, 0, 0, 0);
			for (int j = 0; j < count; j++)
			{
				Property.Get(Description, string.Format(ID.PointX, (j + 1).ToString()), ref sc);
				// Assigning each axis through the setters notifies this instrument once per
				// changed value.
				Point[j].Absolute.X = sc.Absolute.X;
				Point[j].Absolute.Y = sc.Absolute.Y;
				Point[j].Screen.X = sc.Screen.X;
				Point[j].Screen.Y = sc.Screen.Y;
			}

			Property.Get(Description, ID.MeasureDistanceToPoint, ref m_MeasureDistanceToPoint);
			Property.Get(Description, ID.DistancePoint, ref m_DistancePoint);
			Property.Get(Description, ID.d, ref m_Distance);
		}

		/// <summary>
		/// Returns a description of this screen-element which can be set to the engine
		/// </summary>
		/// <param name="CoordType">WHich type of coordinates are used for calculation</param>
		/// <param name="Description">Reference to the string-array which will containt the description after execution</param>
		/// <remarks></remarks>
		public override void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			base.GetDescriptionTagList(CoordType, ref Description);

			// The count is written before the points so the engine knows how many numbered Point
			// keys follow.
			Property.Add(Description, ID.PointCount, Point.Count);
			Property.Add(Description, ID.ColorLine, ColorLine);
			Property.Add(Description, ID.ColorHandle, ColorHandle);
			for (int i = 0; i < Point.Count; i++)
			{
				// Point keys are numbered from 1, so Point[0] is sent as Point1.
				Property.Add(Description, string.Format(ID.PointX, (i + 1).ToString()), Point[i], CoordType);
			}
			Property.Add(Description, ID.MeasureDistanceToPoint, MeasureDistanceToPoint);
			Property.Add(Description, ID.DistancePoint, DistancePoint, CoordType);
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

			for (int i = 0; i < m_Point.Count; i++)
			{
				// Keys are rebuilt with the same 1-based numbering used in Update and
				// GetDescriptionTagList.
				UpdateCoordinate(m_Point[i], String.Format(ID.PointX, (i + 1).ToString()), ref coord);
			}
			UpdateCoordinate(DistancePoint, ID.DistancePoint, ref coord);
		}
		#endregion
	}
}
