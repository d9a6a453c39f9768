/*
 * Keeps the overlay objects in sync with "|"-separated description strings. Update handles only
 * messages whose Mode is "data": it finds an object by GUID, and if none exists or its type has
 * changed it builds a new object of the incoming type. The new object is added at the end, and the
 * tags are then passed to that object's own Update. Lookups by GUID or ExtID scan the list
 * linearly and return the first match.
 */
using System.Collections.Generic;
using System.Text;

namespace FenveNix.IxveMex.OverlayObjects
{
    internal class OverlayObjectList
    {
        private List<OverlayObject> m_OverlayObject;
        	
        private IxveMexRemoteAPI m_remoteAPI;

		#region Public Interface
		public OverlayObjectList(IxveMexRemoteAPI remoteAPI)
		{
			m_OverlayObject = new List<OverlayObject>(10);
			m_remoteAPI = remoteAPI;
		}
		public OverlayObject this[int i]
		{
			get { return m_OverlayObject[i]; }
		}
		public int Count()
		{
			return m_OverlayObject.Count;
		}
		public void Add(OverlayObject overlayobject)
		{
			m_OverlayObject.Add(overlayobject);
		}
		/// <summary>
		/// The argument is a list position, not a GUID or ExtID.
		/// </summary>
		public void Delete(int ID)
		{
			m_OverlayObject.RemoveAt(ID);
		}
		public OverlayObject OverlayObjectByGuid(string Guid)
		{
			for (int i = 0; i < m_OverlayObject.Count; i++)
			{
				if (m_OverlayObject[i].GUID == Guid)
					return m_OverlayObject[i];
			}
			return null;
		}
		public OverlayObject OverlayObjectByExtID(string ExtID)
		{
			for (int i = 0; i < m_OverlayObject.Count; i++)
			{
				if (m_OverlayObject[i].ExtID == ExtID)
					return m_OverlayObject[i];
			}
			return null;
		}
		public void Update(string Description)
		{
			// Splits the message on "|" into the tags read below.
			string[] Tag = Description.Split('|');

			// Messages with any other Mode are ignored.
			if (Property.GetString(Tag, "Mode") == "data")
			{
				OverlayObject Obj = OverlayObjectByGuid(Property.GetString(Tag, "GUID"));
				// A new object is built when no entry has this GUID, or when the entry's type
				// differs from the incoming Type; that entry is then removed.
				if (Obj == null || (int)Obj.Type != Property.GetInt(Tag, "Type"))
				{
					m_OverlayObject.Remove(Obj);
					Obj = null;
					OverlayObject.eType Type = (OverlayObject.eType)Property.GetInt(Tag, "Type");
					// A type missing from this switch leaves Obj null, so nothing is added or
					// updated, and any old entry with this GUID is already gone.
					switch (Type)
					{
						case OverlayObject.eType.SinglePoint:
							Obj = new SinglePoint(m_remoteAPI);
							break;
						case OverlayObject.eType.Bitmap:
							Obj = new OvBitmap(m_remoteAPI);
							break;
						case OverlayObject.eType.Text:
							Obj = new OvText(m_remoteAPI);
							break;
						case OverlayObject.eType.Line:
							Obj = new OvLine(m_remoteAPI);
							break;
						case OverlayObject.eType.Rectangle:
							Obj = new OvRectangle(m_remoteAPI);
							break;
						case OverlayObject.eType.Ellipse:
							Obj = new OvEllipse(m_remoteAPI);
							break;
					}
					if (Obj != null)
						Add(Obj);
				}
				// An object that already exists with a matching type is updated in place, with no
				// removal and no re-adding.
				if(Obj != null)
					Obj.Update(Tag);

			}
		}
		#endregion
	}
}
