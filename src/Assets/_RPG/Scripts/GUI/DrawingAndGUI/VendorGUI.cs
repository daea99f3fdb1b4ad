/*
 * Runs the uGUI vendor window: a lazily created singleton canvas that lists a vendor's items as
 * buttons, shows the selected item's details and buys it for gold. Init fills the list and selects
 * the first entry. Update keeps the detail panel in step with whichever button the EventSystem has
 * focused. SellItem spends the buyer's money and refreshes the gold text. ToggleOn(false) hides
 * the canvas and destroys the generated buttons, so it needs to run before the window is filled
 * again.
 */
using NsGear;
using NsMap;
using NsSkill;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NsGUI{
	public class VendorGUI : MonoBehaviour
	{
		public RectTransform itemListObj;
		public Text itemDescription;
		public Button buyingButton;
		public Image itemBgImg;

		public Text skillsTitle;
		public Image skill1;
		public Image skill2;
		public Text moneyText;
		
		public VendorGUIButton itemSelectButtonPrefab;
		
		public bool toggledOn;
		public Canvas canvas;
		
		private List<Item> itemsForSale;
		private Entity buyer;
		private Vendor owner;
		private Item selectedItem;
		
		private static VendorGUI Instance;
		
		public static VendorGUI inst
		{
			get 
			{ 
				// Unity's null check also treats a destroyed instance as null, so a fresh copy is
				// made from the prefab; with no prefab assigned, null is returned.
				if(Instance == null && DefaultStuff.inst.prefabs.vendorGUI)
				{
					Instance = GameObject.Instantiate(DefaultStuff.inst.prefabs.vendorGUI.gameObject).GetComponent<VendorGUI>();
					Instance.transform.SetParent(GameC.inst.transform, false);
					Instance.name = "Shop GUI";
				}
				return Instance;
			}
		}
		void Awake()
		{
			canvas = GetComponent<Canvas>();
			// Starts hidden with no buttons until Init opens it.
			ToggleOn(false);
		}
		
		public void Init(Entity interactor, Vendor Owner)
		{
			ToggleOn(true);
			owner = Owner;
			buyer = interactor;
			
			itemsForSale = owner.itemList;
			// Buttons are only added here; leftovers from a previous Init are removed only by
			// ToggleOn(false).
			foreach(var it in itemsForSale)
			{
				InitItem(it);
			}
			
			if(itemsForSale.Count > 0) 
			{
				SelectItem(itemsForSale[0]);
				// Gives keyboard or controller navigation a starting focus in the list.
				EventSystem.current.SetSelectedGameObject(GetComponentInChildren<VendorGUIButton>().gameObject);
			}
			
			moneyText.text = "Owned gold: " + buyer.loot.money; 
			
		}
		
		private void InitItem(Item it)
		{
			string label = it.itemName;
			Gear cGear = it as Gear;
			if(cGear && cGear.isEnchanted)
			{
				// Enchanted gear gets asterisks and a rich-text colour tag around its name.
				label = "<color=#b0b0d0>*" + label + "*</color>";
			}
			
			VendorGUIButton button = Instantiate(itemSelectButtonPrefab.gameObject).GetComponent<VendorGUIButton>();
			button.transform.SetParent(itemListObj, false);
			button.Init(label, it, this);
		}
		
		void Update()
		{
			if(toggledOn)
			{
				var selectedObject = EventSystem.current.currentSelectedGameObject;
				if(selectedObject)
				{
					var button = selectedObject.GetComponent<VendorGUIButton>();
					// Moving focus with arrow keys or a controller changes the detail panel
					// without a click; comparing the item avoids reselecting on every frame.
					if(button && button.item != selectedItem) button.Select();
				}
			}
		}
		public void SellItem()
		{
			Player player = buyer as Player;
			// Gear that ItemIsUseful rejects for the player is refused before any money is
			// checked.
			if(selectedItem is Gear && player && !player.ItemIsUseful(selectedItem))
			{
				FloatingScreenText.Create("Don't you already have\n one of those? ", EGUI.screenRect.center, 40, 2f);
				return;
			}
			if(buyer.loot.money >= selectedItem.worth)
			{
				selectedItem.Sell(buyer, null, false, true);
				FloatingScreenText.Create(selectedItem.itemName + " bought!", EGUI.screenRect.center, 40, 1f);
			}
			// Refreshed after a purchase so the button greys out once the remaining gold no longer
			// covers this price.
			buyingButton.interactable = buyer.loot.money >= selectedItem.worth;
			moneyText.text = "Owned gold: " + buyer.loot.money;
		}
		
		public void SelectItem(Item it)
		{
			selectedItem = it;
			string text = it.itemName;
			Gear cGear = it as Gear;
			if(cGear)
			{
				text += string.Format(" ({0})", it.gearSlot.ToString());
			}
			text = "<size=24>" + text + "</size>\n";
			text += it.description;
			itemBgImg.sprite = selectedItem.iconAsSprite;
			// Skill icons and their tooltips appear only for gear that has a skill; the second
			// icon also needs a weapon with a secondary skill, and every other case hides it.
			if(cGear && cGear.skill)
			{
				skillsTitle.gameObject.SetActive(true);
				skill1.gameObject.SetActive(true);
				Skill sk = cGear.skill;
				skill1.sprite = TextureUtility.SpriteFromTexture(sk.skillIcon);
				skill1.GetComponent<ToolTip>().tooltip = sk.GetDescription();
				Weapon cWeapon = cGear as Weapon;
				if(cWeapon && cWeapon.secondarySkill)
				{
					skill2.gameObject.SetActive(true);
					sk = cWeapon.secondarySkill;
					skill2.GetComponent<ToolTip>().tooltip = sk.GetDescription();
					skill2.sprite = TextureUtility.SpriteFromTexture(sk.skillIcon);
				}
				else
				{
					skill2.gameObject.SetActive(false);
				}
			}
			else
			{
				skillsTitle.gameObject.SetActive(false);
				skill1.gameObject.SetActive(false);
				skill2.gameObject.SetActive(false);
			}
			itemDescription.text = text;
			buyingButton.interactable = buyer.loot.money >= it.worth;
			
			buyingButton.GetComponentInChildren<Text>().text = string.Format("Buy ({0} gold)", it.worth);
		}
		
		
		public void ToggleOn(bool yes)
		{
			if(!yes)
			{
				foreach(var item in GetComponentsInChildren<VendorGUIButton>())
				{
					Destroy(item.gameObject);
				}
			}
			toggledOn = yes;
			canvas.enabled = yes;
		}
	}
	
}
