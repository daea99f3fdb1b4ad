/*
 * Keeps the immediate-mode GUI in one scene-wide object: other code registers IDrawable elements
 * through the static Add and Remove, which sort them into a primary list for dialog and character
 * menus and a secondary list for the rest. Each OnGUI pass swaps in the custom skin, runs
 * DrawDelegate, draws the secondary list and then the primary one so primary elements land on top,
 * then any active shop and the tooltip. Update handles map and menu buttons in battle scenes and
 * screenshots, and hides the cursor after five idle seconds, while OnGUI shows it again when the
 * mouse moves.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class GUIControl : MonoBehaviour {

	public GUISkin customSkin;
	protected List<IDrawable> primaryElem;
	protected List<IDrawable> secondaryElem;
	public IDrawable dialog;
	public IDrawable menu;
	public GUIStyle defaultStyle;
	/// <summary>
	/// Invoked first in every OnGUI pass, before any listed element, when set.
	/// </summary>
	public static Delegates.GenericEvent DrawDelegate;


    [Serializable]
    public class LoadingScreenStuff {
        public Texture2D texture;
        public string text;
        public Vector2 pos;
        public GUIStyle style;

        public void Draw() {
            if (texture != null) {
                EGUI.DrawScreenBackground(texture);
                EGUI.DrawOutlinedText(new Rect(pos.x*Screen.width, pos.y*Screen.height, 200, 100), "<i>"+text+"</i>", style, Color.black, 3);
            }            
        }
    }

	private GUISection activeShop;


	// Cursor timer
	private float cursorHideTimer;
	private Vector2 cursorLastPos;

	// Singleton stuff
	private static GUIControl Instance;
    public string specialToolTip = string.Empty;
    public LoadingScreenStuff loadingScreen;

	/// <summary>
	/// Finds the first GUIControl in the scene when the cached one is missing or destroyed; Unity's
	/// boolean check treats a destroyed object as false.
	/// </summary>
	public static GUIControl inst {
		get {
			if (!Instance) {
				Instance = GameObject.FindObjectOfType<GUIControl>();
			}

			return Instance;
		}
	}

	protected void Awake() {
		// A second GUIControl removes only this component, leaving its GameObject in place.
		if (inst != this) { Destroy(this); return; }

        InitializeListsIfNeeded();

		// Initialize the cursor
		cursorHideTimer = 0f;
	}

	void OnLevelWasLoaded() {
		// Remove the elements that keep showing
		if (secondaryElem != null) {
			// Iterates a copy because RemoveElement changes the list; only floating texts are
			// cleared on level load.
			foreach (IDrawable elem in secondaryElem.ToArray()) {
				if(elem is FloatingText) {
					RemoveElement(elem);
				}
			}
		}
	}

	void InitializeListsIfNeeded() {
		if(primaryElem == null) {
			primaryElem = new List<IDrawable>();
		}

		if(secondaryElem == null) {
			secondaryElem = new List<IDrawable>();
		}
	}

	public static void Add(IDrawable elem) {
		inst.AddElement(elem);
	}

	public static void Remove(IDrawable elem) {
		// Does nothing when no GUIControl exists; Add has no such check and calls through inst
		// directly.
		if (inst) inst.RemoveElement (elem);
	}

	public static void RemoveElementsOfType <T>() where T : IDrawable {
		foreach ( IDrawable elem in inst.primaryElem.ToArray() ) {
			if ( elem is T ) {
				inst.primaryElem.Remove( elem );
			}
		}
		foreach ( IDrawable elem in inst.secondaryElem.ToArray() ) {
			if ( elem is T ) {
				inst.secondaryElem.Remove( elem );
			}
		}
	}

	public void AddElement(IDrawable elem) {
		InitializeListsIfNeeded();

		// These four types go in the primary list, drawn after the secondary one and so on top;
		// adding the same element twice makes it draw twice.
		if (elem is DialogGUI || elem is PlayerGUIold || elem is CharacterMenu || elem is SpecialDialog) {
			primaryElem.Add( elem );
		}
		else {
			secondaryElem.Add(elem);
		}

	}
	
	public void RemoveElement(IDrawable elementToRemove) {
		// Tries the primary list first and touches the secondary only when the element was not
		// found there; only the first matching entry is removed.
		if(!primaryElem.Remove(elementToRemove))
			secondaryElem.Remove(elementToRemove);
	}
	

	public void AddShop( GUISection shopGui ) {
		activeShop = shopGui;
	}
	public void RemoveShop() {
		activeShop = null;
	}

	void Update() {
		if ( GameC.isBattleScene ) {
			// Map, menu and cancel input is ignored while a dialog is open.
			if ( !DialogC.inst.dialogOn ) {
                if (NsInput.EInput.GetButtonDown(NsInput.enButton.map))
                {
					ToggleMapGUI();
				}
                if (NsInput.EInput.GetButtonDown(NsInput.enButton.menu))
                {
					ToggleMiniMenu();
				}
                if (NsInput.EInput.GetButtonDown(NsInput.enButton.cancel))
                {
					HideMenues();
				}
			}
		}

		// Hide the mouse 
		cursorHideTimer += Time.deltaTime;
		// OnGUI resets this timer whenever the mouse moves, so the cursor disappears after five
		// seconds without movement.
		if (cursorHideTimer > 5f) {
			Cursor.visible = false;
		}

		
		if (Input.GetKeyDown(KeyCode.F6) || NsInput.EInput.GetButtonDown(NsInput.enButton.screenShot)) {
			// Get the screenshot path and save it to that folder under the current datetime

			string dateTime = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
			
			string folder = "\\Screenshots";
			// The capture goes into a Screenshots subfolder of the application's data folder,
			// which is created before saving.
			FileUtility.CreateFolder(folder);
			
			Application.CaptureScreenshot (String.Format(Application.dataPath+"{0}\\Dragonpath_scrnshot_{1}.png", folder, dateTime));
			FloatingScreenText.Create("Screen saved", new Vector2(Screen.width - 150,Screen.height - 40), 32, 1.5f, true);
		}

	}

	/// <summary>
	/// Closes every menu this class knows of except the map.
	/// </summary>
	public void HideMenues() {
		NsGUI.CharacterMenuNew.inst.toggledOn = false;
		MiniMenu.inst.toggledOn = false;
        NsGUI.SmallMenu.inst.ToggleOn(false);
        NsGUI.VendorGUI.inst.ToggleOn(false);
        NsGUI.ShrineGUIn.inst.ToggleOn(false);
	}
	public void ToggleMiniMenu() {
		// Flips the small menu and closes the character, vendor and shrine menus so they do not
		// overlap it.
		NsGUI.SmallMenu.inst.ToggleOn( !NsGUI.SmallMenu.inst.toggledOn );
		NsGUI.CharacterMenuNew.inst.toggledOn = false;
		NsGUI.VendorGUI.inst.ToggleOn( false );
		NsGUI.ShrineGUIn.inst.ToggleOn(false);
	}

	public void ToggleCharacterMenu() {
		// Flips the character menu and closes the mini, vendor and shrine menus.
		NsGUI.CharacterMenuNew.inst.toggledOn = !NsGUI.CharacterMenuNew.inst.toggledOn;
		MiniMenu.inst.toggledOn = false;
		NsGUI.VendorGUI.inst.ToggleOn( false );
		NsGUI.ShrineGUIn.inst.ToggleOn(false);
	}
    public void ToggleMapGUI() {
        MapGUI.inst.toggledOn = !MapGUI.inst.toggledOn;
    }

	protected void OnGUI() {
		// Store the current skin so it doesn't affect others
		var lastGUISkin = GUI.skin;
		// Set skin to custom skin
		GUI.skin = customSkin;
		
		if ( DrawDelegate != null ) DrawDelegate();
		DrawList (secondaryElem);
		DrawList (primaryElem);
		
		if ( activeShop != null ) {
			activeShop.Draw();
		}
        // specialToolTip overrides Unity's tooltip for one frame: it is cleared on the Repaint
        // event, so a caller must set it again each frame to keep it shown.
        string toolTip = specialToolTip == string.Empty ? GUI.tooltip : specialToolTip;
        if (Event.current.type == EventType.Repaint)
            specialToolTip = string.Empty;
        EGUI.DrawTooltip(Event.current.mousePosition + new Vector2(10,0), 
            toolTip, 400, DefaultStuff.inst.guiStyles.toolTip);
			
		GUI.skin = lastGUISkin;

		// If the mouse is moved
		if ( cursorLastPos != Event.current.mousePosition ) {
			Cursor.visible = true;
			cursorHideTimer = 0f;
		}
		cursorLastPos = Event.current.mousePosition;

	}


	protected void DrawList( List<IDrawable> elemList ) {
		// Draws from a copy so elements may add or remove themselves during the loop.
		foreach ( IDrawable ed in elemList.ToArray() ) {
			if ( ed.drawEnabled ) {
				ed.Draw();
			}
		}
	}

}
