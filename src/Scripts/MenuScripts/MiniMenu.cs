/*
 * An in-game pause menu drawn in immediate-mode GUI while toggledOn is set and GameC reports a
 * battle scene. A single instance is kept: inst finds an existing MiniMenu or adds one to GameC's
 * GameObject, and Awake removes any other copy before registering with GUIControl. Draw resets the
 * shared row offset, draws a backing box and a title, then the main or settings page. EasyRect
 * stacks rows downward from 18% of the screen height above the centre.
 */
using UnityEngine;

public class MiniMenu : MonoBehaviour, IDrawable
{
    int buttonHeight;
    int buttonWidth;

    /// <summary>
    /// Shared by Draw and both sub-menus; reset to 0 at the start of every Draw so each frame lays
    /// out from the top.
    /// </summary>
    int offset;

    enum MenuState
    {
        main,
        settings
    }

    MenuState state;

    public bool toggledOn;

    static MiniMenu Instance;

    /// <summary>
    /// Creates a MiniMenu on GameC's GameObject when none is found, so this getter never returns
    /// null while GameC.inst exists.
    /// </summary>
    public static MiniMenu inst
    {
        get
        {
            if (!Instance)
            {
                Instance = FindObjectOfType<MiniMenu>();
                if (!Instance)
                {
                    Instance = GameC.inst.gameObject.AddComponent<MiniMenu>();
                }
            }
            return Instance;
        }
    }

    void Awake()
    {
        // A duplicate removes only its own component and never registers, so only one MiniMenu
        // draws.
        if (inst != this)
        {
            Destroy(this);
            return;
        }

        state = MenuState.main;
        GUIControl.Add(this);
    }

    /// <summary>
    /// Goes through inst, so toggling works even before any MiniMenu exists.
    /// </summary>
    public static void Toggle()
    {
        inst.toggledOn = !inst.toggledOn;
    }

    #region IDrawable implementation

    public void Draw()
    {
        offset = 0;
        // These sizes lay out only the title label; the sub-menus then set their own.
        buttonWidth = 120;
        buttonHeight = 36;


        GUI.Box(EGUI.CenteredRect(EGUI.screenRect.center, Screen.width * 0.25f, Screen.height * 0.4f), string.Empty);
        GUI.Label(EasyRect(ref offset), "<size=32>Menu</size>");

        switch (state)
        {
            case MenuState.main:
                MainMenu();
                break;
            case MenuState.settings:
                SettingMenu();
                break;
        }
    }

    void MainMenu()
    {
        buttonHeight = (int)(Screen.height * 0.075f);
        buttonWidth = (int)(Screen.width * 0.22f);

        // The Cancel input closes the menu just as the Resume button does.
        if (EasyButton("Resume game", ref offset) || Input.GetButtonDown("Cancel"))
            toggledOn = false;

        if (EasyButton("Settings", ref offset))
            state = MenuState.settings;
        // The menu is closed before the level change.
        if (EasyButton("Return to main menu", ref offset))
        {
            toggledOn = false;
            GameC.inst.ChangeLevel("MenuScreen", false, true);
        }

        if (EasyButton("Quit game", ref offset))
            Application.Quit();
		
    }


    void SettingMenu()
    {
        var smallButtonHeight = (int)(Screen.height * 0.05f);
        buttonHeight = smallButtonHeight;
        buttonWidth = (int)(Screen.width * 0.22f);

        if (EasyButton("Back", ref offset))
            state = MenuState.main;

        SoundManager.inst.soundsEnabled = GUI.Toggle(EasyRect(ref offset), SoundManager.inst.soundsEnabled, "Sounds");

        // Only a label row; setting 24 afterwards makes the following "Control style" label 24
        // pixels tall.
        GUI.Label(EasyRect(ref offset), "Master Volume");
        buttonHeight = 24;

        GUI.Label(EasyRect(ref offset), "Control style");
        // Restores the small height for the toolbar row.
        buttonHeight = smallButtonHeight;
        var enumOptions = new[] { "Keyboard", "Mouse" };
        GameC.inst.playerControlType = (PlayerControlType)GUI.Toolbar(EasyRect(ref offset), (int)GameC.inst.playerControlType, enumOptions);
    }


    /// <summary>
    /// Returns the button result directly, with no delay between presses.
    /// </summary>
    bool EasyButton(string Text, ref int offset)
    {
        return GUI.Button(EasyRect(ref offset), Text);
    }

    Rect EasyRect(ref int refOff)
    {
        // Rows start 18% of the screen height above the centre: on a 1080-pixel screen the first
        // row is centred at 194.4 pixels above it, plus half a button height.
        var rect = EGUI.CenteredRect(EGUI.screenRect.center + new Vector2(0, Screen.height * -0.18f + buttonHeight / 2 + refOff), buttonWidth, buttonHeight);
        refOff += buttonHeight + 5;
        return rect;
    }

    public bool drawEnabled
    {
        get
        {
            // Assignments are ignored; visibility follows toggledOn and the battle-scene flag.
            return toggledOn && GameC.isBattleScene;
        }
        set
        {

        }
    }

    #endregion
}
