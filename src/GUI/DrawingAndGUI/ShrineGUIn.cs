/*
 * Runs the uGUI shrine window, where buyable buffs are traded for essence, together with the
 * button type that lists each buff. ShrineGUIn is a lazily created singleton canvas: Init builds
 * one ShrineGUIButton per buff, selects the first and focuses it, Update follows EventSystem
 * focus, and SellItem spends essence and hands the buff to the buyer's buff manager.
 * ToggleOn(false) hides the canvas and destroys the buttons, clearing the list for the next Init.
 */
using System.Collections.Generic;
using NsMap;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NsGUI
{
	public class ShrineGUIButton : MonoBehaviour
	{
		public Text  nameText;
		public BuyableBuff item;
		ShrineGUIn owner;
		
		public void Init(string text, BuyableBuff it, ShrineGUIn Owner)
		{
			nameText.text = text;
			owner = Owner;
			item = it;
		}
		
		public void Select()
		{
			// Routes focus or a click back to the window so it updates the description and price.
			owner.SelectItem(item);
		}
	}


	public class ShrineGUIn : MonoBehaviour
	{
		public RectTransform itemListObj;
		public Text itemDescription;
		public Button buyingButton;
		public Image itemBgImg;
		public Text essenceText;
		public ShrineGUIButton itemSelectButtonPrefab;

		public bool toggledOn;
		public Canvas canvas;

		private List<BuyableBuff> itemsForSale;
		private Entity buyer;
		private Shrine owner;
		private BuyableBuff selectedItem;
		private static ShrineGUIn Instance;

		public static ShrineGUIn inst
		{
			get 
			{ 
				// Recreated from the prefab when missing or destroyed; null is returned if the
				// prefab is unset.
				if(Instance == null && DefaultStuff.inst.prefabs.shrineGUI)
				{
					Instance = GameObject.Instantiate(DefaultStuff.inst.prefabs.shrineGUI.gameObject).GetComponent<ShrineGUIn>();
					Instance.transform.SetParent(GameC.inst.transform, false);
					Instance.name = "Shrine GUI";
				}
				return Instance;
			}
		}
		void Awake()
		{
			canvas = GetComponent<Canvas>();
			ToggleOn(false);
		}

		public void Init(Entity interactor, Shrine Owner)
		{
			ToggleOn(true);
			owner = Owner;
			buyer = interactor;
			
			// The buff list is copied, so later changes to the GUI list do not alter the shrine's
			// own list.
			itemsForSale = new List<BuyableBuff>(owner.buyableBuffs);
			foreach(var it in itemsForSale)
			{
				InitItem(it);
			}
			
			if(itemsForSale.Count > 0) 
			{
				SelectItem(itemsForSale[0]);
				EventSystem.current.SetSelectedGameObject(GetComponentInChildren<ShrineGUIButton>().gameObject);
			}
			
			essenceText.text = "Reaped essence: " + buyer.loot.essence; 
			
		}
		
		private void InitItem(BuyableBuff it)
		{
			ShrineGUIButton button = Instantiate(itemSelectButtonPrefab.gameObject).GetComponent<ShrineGUIButton>();
			button.transform.SetParent(itemListObj, false);
			button.Init(it.buffName, it, this);
		}
		
		void Update()
		{
			if(toggledOn)
			{
				var selectedObject = EventSystem.current.currentSelectedGameObject;
				if(selectedObject)
				{
					var button = selectedObject.GetComponent<ShrineGUIButton>();
					if(button && button.item != selectedItem) button.Select();
				}
			}
		}
		public void SellItem()
		{
			
			var item = selectedItem;
			
			if(buyer.loot.essence >= item.worth)
			{
				// Essence is paid here, then the buff is flagged as a shrine buff before the buff
				// manager receives it.
				buyer.loot.essence -= item.worth;
				
				item.isShrineBuff = true;
				Debug.Log("Gained buff " + item.buffName);
				buyer.buffManager.AddBuff(item, true);
				FloatingScreenText.Create("The Dragon has blessed you!", EGUI.screenRect.center, 40, 1f);
			}
			// Refreshed so buying stays possible only while enough essence remains for another
			// purchase.
			buyingButton.interactable = buyer.loot.essence >= item.worth;
			essenceText.text = "Reaped essence: " + buyer.loot.essence;
		}
		
		public void SelectItem(BuyableBuff it)
		{
			selectedItem = it;
			itemDescription.text = it.description;
			buyingButton.interactable = buyer.loot.essence >= it.worth;
			buyingButton.GetComponentInChildren<Text>().text = string.Format("Ask for this blessing ({0} essence)", it.worth);
		}
		
		
		public void ToggleOn(bool yes)
		{
			if(!yes)
			{
				foreach(var item in GetComponentsInChildren<ShrineGUIButton>())
				{
					Destroy(item.gameObject);
				}
			}
			toggledOn = yes;
			canvas.enabled = yes;
		}
	}

}
