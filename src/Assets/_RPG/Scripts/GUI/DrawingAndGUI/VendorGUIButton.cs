/*
 * Holds one vendor list entry: it shows its label and, on Select, tells the owning VendorGUI to
 * display that item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NsGear;
using NsMap;

namespace NsGUI
{
	public class VendorGUIButton : MonoBehaviour
	{
		public Text  nameText;
		public Item item;
		VendorGUI owner;
		
		public void Init(string text, Item it, VendorGUI Owner)
		{
			nameText.text = text;
			owner = Owner;
			item = it;
		}
		
		public void Select()
		{
			owner.SelectItem(item);
		}
	}

}
