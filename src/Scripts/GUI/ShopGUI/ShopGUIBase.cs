/*
 * Base class for full-screen shop menus opened on an interactable map object. Init registers the
 * shop with GUIControl and calls SetTexts, where a subclass fills itemNames and itemDescriptions.
 * Draw then runs on each GUI pass: it pauses the game, draws the list and the selected
 * description, and shows a buy button whose state comes from CanAfford and which calls Sell. Close
 * unregisters the shop and resumes the game. timer throttles input so that one held stick or press
 * is not read many times.
 */
using UnityEngine;

public abstract class ShopGUI_Base <T> : GUISection where T : NsMap.InteractableObject
{
	protected Entity buyer;
	protected T shopOwner; //owner of the shop
	protected Texture2D backGround;
	protected string[] itemNames;
	protected string[] itemDescriptions;
	protected int selectIndex;
	protected Vector2 areaSize;
	public float timer;

	public ShopGUI_Base(T Owner, Entity interactor)
	{
		selectIndex = 0;
		shopOwner = Owner;
		buyer = interactor;
		drawEnabled = true;
	}

	public override void Init()
	{
		GUIControl.inst.AddShop(this);
		style = DialogC.inst.dialogTextStyle;
		SetTexts();
		// Starting above both 0.3 and 0.4 lets the first move or submit through without a wait.
		timer = 1f;
		selectIndex = 0;
	}

	protected virtual void SetTexts() { }  //use itemNames to fill what appears in the selection grid//use itemDescriptions to fill what the Item area can describe

	protected virtual string titleText { get { return string.Empty; } } //title

	protected virtual bool CanAfford(int selection) { return false; }  

	public override void Draw()
	{
		GameC.PauseGame();

		EGUI.DrawScreenBackground(backGround);

		Rect shopArea = EGUI.CenteredRect(EGUI.screenRect.center, areaSize.x, areaSize.y);
		Rect area = new Rect(0, 0, shopArea.width, shopArea.height);

		int itemHeight = 40;
		int itemWidth = 180;
		timer += Time.deltaTime;

		GUILayout.BeginArea(shopArea);

		GUI.Box(area, string.Empty);

		if (GUI.Button(new Rect(0, area.height - itemHeight, shopArea.width / 3, itemHeight), "Exit (X)") || Input.GetButton("Cancel"))
		{
			Close();
		}

		//SELECTION
		float move = Input.GetAxis("Vertical");

		// Each accepted move resets timer, so a held stick steps once every 0.3 s. Moves wrap
		// around: with 3 items, moving up from 0 gives -1 + 3 = 2.
		if (timer > 0.3f)
		{
			if (move > 0.5f)
			{
				timer = 0.0f;
				selectIndex--;
				if (selectIndex < 0)
				{
					selectIndex += itemNames.Length;
				}
			}
			else if (move < -0.5f)
			{
				timer = 0.0f;
				selectIndex++;
				if (selectIndex >= itemNames.Length)
				{
					selectIndex -= itemNames.Length;
				}
			}
		}


		if (itemNames.Length > 0)
		{
			EGUI.DrawOutlinedText(new Rect(itemWidth * 1.1f, 20, area.width - itemWidth * 1.2f, 40), titleText, "label", Color.black, 2);
			Rect itemDescriptionArea = new Rect(itemWidth * 1.1f, 80,  shopArea.width - 1.4f * itemWidth, shopArea.height - 100);
			Rect buyButtonArea = new Rect(area.width * 0.5f, area.height - itemHeight, shopArea.width / 3, itemHeight);
			Rect selGridArea = new Rect(0, 0, itemWidth, itemNames.Length * itemHeight);

			selectIndex = GUI.SelectionGrid(selGridArea, selectIndex, itemNames, 1);

			DrawItem(itemDescriptionArea, selectIndex);
			BuyingButton(buyButtonArea, CanAfford(selectIndex), "Buy");

		}

		GUILayout.EndArea();
	}

	void DrawItem(Rect area, int index) //describe an item from 'itemDescription' array. 
	{
		if (index < itemDescriptions.Length)
			GUI.Label(area, itemDescriptions[index]);
		
	}
	void BuyingButton(Rect area, bool canAfford, string buyText = "Buy")
	{
		if (canAfford)
		{
			// Submit also needs 0.4 s since the last move or purchase, and resetting timer after
			// Sell keeps one press from buying twice.
			if (GUI.Button(area, buyText) || (Input.GetButtonDown("Submit") && timer > 0.4f) )
			{
				Sell();
				timer = 0;
			}
		}
		else
		{
			GUI.Box(area, "Can't afford");
		}
	}

	public virtual void Close()
	{
		GUIControl.inst.RemoveShop();
		GameC.ResumeGame();
	}

	protected virtual void Sell() { }
}
