/*
 * Keeps a local copy of one overlay object and turns local edits into text commands for the parent
 * to collect. Property setters call an UpdateData overload that compares the old and new value.
 * Only on a difference does it queue an OVERLAYOBJECT change command with a fresh command ID, the
 * GUID, the tag and the encoded value, and then store the value. Update works the other way,
 * copying a received key/value description into the fields and setting Updated.
 * GetDescriptionTagList, GetCreateDescriptionString and CreateNew build and queue the add command,
 * Delete queues a remove, and subclasses chain Update and GetDescriptionTagList by calling base
 * first.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FenveNix.IxveMex.OverlayObjects
{
	public class OverlayObject : ScreenElementBase
	{
		/// <summary>
		/// Sent as its number in the Type tag, e.g. Ellipse as 5; 4, 6 and 7 have no member here.
		/// </summary>
		public enum eType
		{
			None = 0,
			SinglePoint = 1,
			Line = 2,
			Rectangle = 3,
			Ellipse = 5,
			Bitmap = 8,
			Text = 9,
		}
		virtual public eType Type { get { return m_Type; } }
		/// <summary> a Globally Unique Identifier. Assigned by the ruler and read on update.
		/// </summary>
		public string GUID { get { return m_GUID; } }
		/// <summary>
		/// Read and write an external ID. Arbitrary. Not interpreted by WelmeVan.
		/// The characters '|' and '=' are replaced by '_'.
		/// </summary>
		public string ExtID
		{
			get { return m_ExtID; }
			set
			{
				// A value such as a|b=c becomes a_b_c, so it cannot add the "|" and "=" the create
				// string is built from; a null value throws here on Replace.
				value = value.Replace('|', '_');
				value = value.Replace('=', '_');
				UpdateData(ID.ExtID, m_ExtID, value, ref m_ExtID);
			}
		}
		/// <summary>
		/// Visible, Layer, ClickThrough and TransparentFactor queue a change only when the new
		/// value differs from the stored one.
		/// </summary>
		public bool Visible { get { return m_Visible; } set { UpdateData(ID.Visible, m_Visible, value, ref m_Visible); } }
		/// <summary>
		/// Storage layer. Used as namespace for objects.
		/// </summary>
		public eLayer Layer { get { return m_Layer; } set { UpdateData(ID.Layer, m_Layer, value, ref m_Layer); } }
		/// <summary>
		/// Make this Overlay Object transparent "on" clicking => clicks are passed through this object to the underlying window.
		/// </summary>
		public bool ClickThrough { get { return m_ClickThrough; } set { UpdateData(ID.ClickThrough, m_ClickThrough, value, ref m_ClickThrough); } }
		public int TransparentFactor { get { return m_TransparentFactor; } set { UpdateData(ID.TransparentFactor, m_TransparentFactor, value, ref m_TransparentFactor); } }
		/// <summary>
		/// Has the data of this overlay object been updated at last method call (automatically set). 
		/// Can e.g. be used to increment a counter.
		/// </summary>
		public bool Updated { get { return m_Updated; } set { m_Updated = value; } }
		public enum eLayer { Layer1 = 1, Layer2 = 2, Layer3 = 3, Layer4 = 4 }
		/// <summary>
		/// Values are sent by number, e.g. Circle as 1 and Cross as 4; 3 has no member.
		/// </summary>
		public enum ePointStyle { X = 0, Circle = 1, Square = 2, Cross = 4 }

		#region "private stuff (protected)"

		/// <summary>
		/// Protected and set in each subclass constructor, so the last constructor in the chain
		/// decides the type.
		/// </summary>
		protected eType m_Type;
		/// <summary>
		/// Has no setter; only Update fills it from the GUID tag, and every change and remove
		/// command carries it.
		/// </summary>
		private string m_GUID = "";
		private string m_ExtID = "";
		private bool m_Visible;
		private eLayer m_Layer;
		private int m_TransparentFactor;
		private bool m_ClickThrough;
		/// <summary>
		/// Set to false by the constructor and to true by Update; nothing else here resets it, so a
		/// caller counting updates must clear it through the setter.
		/// </summary>
		private bool m_Updated;
		internal static class ID
		{
			public const string GUID = "GUID";
			public const string ExtID = "ExtID";
			public const string Type = "Type";
			public const string Visible = "Visible";
			public const string Layer = "Layer";
			public const string ClickThrough = "ClickThrough";
			public const string TransparentFactor = "TransparentFactor";
		}

		public OverlayObject(IxveMexRemoteAPI Parent) : base(Parent) 
		{
			m_GUID = "";
			ExtID = "";
			Visible = true;
			Updated = false;
			Layer = eLayer.Layer1;
			m_ClickThrough = false;
			m_TransparentFactor = 0;
		}

		/// <summary>
		/// update all overlay data. This will override "dirty" settings - i.e. all local changes will be discarded and values are updated according to ruler
		/// </summary>
		/// <param name="Description">key/value array of data</param>
		virtual public void Update(string[] Description)
		{
			// Fields are written through ref, not through the setters, so values read from a
			// description do not pass through UpdateData.
			Property.Get(Description, ID.GUID, ref m_GUID);
			Property.Get(Description, ID.ExtID, ref m_ExtID);
			Property.Get(Description, ID.Layer, ref m_Layer);
			Property.Get(Description, ID.Visible, ref m_Visible);
			Property.Get(Description, ID.ClickThrough, ref m_ClickThrough);
			Property.Get(Description, ID.TransparentFactor, ref m_TransparentFactor);
			// Subclass overrides read their own tags after this returns, so Updated is already
			// true before the subclass fields are filled.
			Updated = true;
		}

		/// <summary>
		/// fills a Key/Value "array" (List is better) with key/value property tags
		/// </summary>
		/// <param name="Description">accepts arbitrary key/value arrays, may be null (new array created)</param>
		virtual public void GetDescriptionTagList(Coordinate.eType CoordType, ref List<KeyValuePair<string, string>> Description)
		{
			// A null list is replaced, and because the parameter is ref, the caller receives the
			// new list.
			if (Description == null)
			{
				Description = new List<KeyValuePair<string, string>>(5);
			}
			
			// ExtID is sent only when it is not empty, and GUID is not part of this list at all.
			if (ExtID.Length > 0)
			{
				Property.Add(Description, ID.ExtID, ExtID);
			}

			// Enums go out as their numbers, e.g. Rectangle as 3 and Layer1 as 1.
			Property.Add(Description, ID.Type, (int)Type);
			Property.Add(Description, ID.Layer, (int)m_Layer);
			Property.Add(Description, ID.Visible, Visible);
			Property.Add(Description, ID.ClickThrough, m_ClickThrough);
			Property.Add(Description, ID.TransparentFactor, m_TransparentFactor);
		}

		/// <summary>
		/// This update is called if color map has changed (transparent key and colors). Then all color values must be applied new.
		/// </summary>
		virtual public void UpdateColor()
		{
		}

		/// <summary>
		/// calculate a key-value command array (create mode)
		/// </summary>
		public string GetCreateDescriptionString(Coordinate.eType CoordType)
		{
			List<KeyValuePair<string, string>> KVList = new List<KeyValuePair<string, string>>(5);
			GetDescriptionTagList(CoordType, ref KVList); // get list of tags

			// Unlike UpdateData, this string uses a literal "|" and "=" for the header and for
			// each key/value pair, and ends every pair with Property.KVdelimiter.
			string commaSeparatedTags = "OVERLAYOBJECT|" + "Mode=add" + "|"; // initialize command string

			for (int i = 0; i < KVList.Count; i++)
			{
				// For a list holding Type=5 and Layer=1, the result is
				// OVERLAYOBJECT|Mode=add|Type=5, delimiter, Layer=1, delimiter; the trailing
				// delimiter lets CreateNew append CmdID directly.
				commaSeparatedTags += KVList[i].Key + "=" + KVList[i].Value + Property.KVdelimiter; // encode as key/value
																		// with delimiter
			}

			return commaSeparatedTags;
		}

		public void CreateNew(Coordinate.eType CoordType)
		{
			// Each call takes a new command ID from the parent and appends it as the last pair, so
			// calling twice queues two add commands.
			m_Parent.CollectDataForWelmeVan(GetCreateDescriptionString(CoordType) + "CmdID=" + m_Parent.GetNextCommandID());
		}

		public override string ToString()
		{
			return "Overlay Object (" + GUID + ")" + (ExtID.Length > 0 ? "[" + ExtID + "]" : "");
		}
	
		/// <summary>
		/// Delete this overlay object with GUID on WelmeVan (not on this C# object copy!)
		/// </summary>
		public void Delete()
		{
			// Only the remove command is queued; the local fields, GUID included, are left as they
			// are.
			m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|Mode" + Property.KVsetter + "remove" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID().ToString() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID);
		}

		/// <summary>
		/// Empty here; subclasses call UpdateCoordinate for each coordinate they own.
		/// </summary>
		public override void CoordinateChanged(Coordinate coord)
		{
		}

		#endregion

		#region "data update"

		internal bool UpdateData(string TagID, string OldValue, string NewValue, ref string NewSetValue)
		{
			// Strings are compared by value; an equal string returns false and queues nothing.
			if (OldValue != NewValue)
			{
				// The command is queued before the field is set, so if CollectDataForWelmeVan
				// throws, the field keeps its old value.
				m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + Property.KVsetter + NewValue);
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, bool OldValue, bool NewValue, ref bool NewSetValue)
		{
			if (OldValue != NewValue)
			{
				// Sent as lowercase "true" or "false" rather than in the capitalized form that
				// bool.ToString gives.
				m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + Property.KVsetter + (NewValue ? "true" : "false"));
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, Color OldValue, Color NewValue, ref Color NewSetValue)
		{
			if (ColorsEqual(OldValue, NewValue) == false)
			{
				// Packs the channels as R + 256*G + 65536*B and ignores alpha; Color.Blue
				// (0,0,255) gives 16711680 and Color.Green (0,128,0) gives 32768.
				int valo = NewValue.R + 256 * NewValue.G + 65536 * NewValue.B;
				m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + Property.KVsetter + valo);
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, ScreenCoordinate OldValue, ScreenCoordinate NewValue, ref ScreenCoordinate NewSetValue)
		{

			// The value is stored and true is returned when either the absolute or the screen pair
			// differs; when both match, false is returned and nothing is stored.
			if ((OldValue.Absolute.X != NewValue.Absolute.X || OldValue.Absolute.Y != NewValue.Absolute.Y)
				|| (OldValue.Screen.X != NewValue.Screen.X || OldValue.Screen.Y != NewValue.Screen.Y))
			{
				// Each part that changed gets its own command and command ID, so moving both pairs
				// queues two commands, tagged TagID_Absolute and TagID_Screen.
				if ((OldValue.Absolute.X != NewValue.Absolute.X || OldValue.Absolute.Y != NewValue.Absolute.Y))
					m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + "_Absolute" + Property.KVsetter + NewValue.Absolute.X + "/" + NewValue.Absolute.Y);

				if ((OldValue.Screen.X != NewValue.Screen.X || OldValue.Screen.Y != NewValue.Screen.Y))
					m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + "_Screen" + Property.KVsetter + NewValue.Screen.X + "/" + NewValue.Screen.Y);

				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, Coordinate OldValue, Coordinate NewValue, ref Coordinate NewSetValue)
		{
			// The coordinate's own type picks the suffix; for a type that is neither Screen nor
			// Absolute, nothing is sent or stored and false is returned.
			if (NewValue.Type == Coordinate.eType.Screen)
			{
				// A null OldValue forces the command. Equal values skip it but still store the
				// value and return true, so true here only means the type was recognized.
				if (OldValue == null || OldValue.X != NewValue.X || OldValue.Y != NewValue.Y)
					m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + "_Screen" + Property.KVsetter + NewValue.X + "/" + NewValue.Y);
				NewSetValue = NewValue;
				return true;
			}
			else if (NewValue.Type == Coordinate.eType.Absolute)
			{
				if (OldValue == null || OldValue.X != NewValue.X || OldValue.Y != NewValue.Y)
					m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + "_Absolute" + Property.KVsetter + NewValue.X + "/" + NewValue.Y);
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateCoordinate(ScreenCoordinate screencoordinate, string TagID, ref Coordinate coord)
		{
			// Matches when coord equals either the screen or the absolute part of this coordinate;
			// otherwise false is returned and nothing is sent.
			if (screencoordinate.Screen.Equals(coord) || screencoordinate.Absolute.Equals(coord))
			{
				// Passing null as the old value makes UpdateData queue the command for any Screen
				// or Absolute coordinate, e.g. tagged Position_Screen with X/Y.
				UpdateData(TagID, (Coordinate)null, coord, ref coord);
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, double OldValue, double NewValue, ref double NewSetValue)
		{
			if (OldValue != NewValue)
			{
				// Replacing ',' with '.' keeps the decimal point fixed: under a culture that
				// writes 1,5 the value still goes out as 1.5.
				m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + Property.KVsetter + NewValue.ToString().Replace(',', '.'));
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, int OldValue, int NewValue, ref int NewSetValue)
		{
			if (OldValue != NewValue)
			{
				m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + Property.KVsetter + NewValue.ToString().Replace(',', '.'));
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, OverlayObject.eLayer OldValue, OverlayObject.eLayer NewValue, ref OverlayObject.eLayer NewSetValue)
		{
			if (OldValue != NewValue)
			{
				// The enum is sent by its number, as in the create string, e.g. "2" for Layer2.
				m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + Property.KVsetter + ((int)NewValue).ToString());
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}

		internal bool UpdateData(string TagID, OverlayObject.ePointStyle OldValue, OverlayObject.ePointStyle NewValue, ref OverlayObject.ePointStyle NewSetValue)
		{
			if (OldValue != NewValue)
			{
				// Point style also goes out by number, e.g. Square as 2.
				m_Parent.CollectDataForWelmeVan("OVERLAYOBJECT|" + "Mode" + Property.KVsetter + "change" + Property.KVdelimiter + "CmdID" + Property.KVsetter + m_Parent.GetNextCommandID() + Property.KVdelimiter + "GUID" + Property.KVsetter + GUID + Property.KVdelimiter + TagID + Property.KVsetter + ((int)NewValue).ToString());
				NewSetValue = NewValue;
				return true;
			}
			return false;
		}


		#endregion
	}
}
