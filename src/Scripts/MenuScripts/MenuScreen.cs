/*
 * Draws the title-screen menu in immediate-mode GUI while the loaded scene is "MenuScreen". Each
 * Draw paints the background and header texture, then one of five sub-menus chosen by the private
 * state. EasyRect stacks rows vertically and advances a running offset by the current buttonHeight
 * plus 5 pixels, so the size fields set just before a call decide each row's rect. Level buttons
 * hand control to GameC and unregister this menu from GUIControl, and Awake destroys any Player
 * object still alive.
 */
using UnityEngine;
using System.Linq;

public class MenuScreen : MonoBehaviour, IDrawable
{

    private enum MenuState
    {
        main,
        settings,
        credits,
        chooseLevel,
        scores,
    }

    public Color bgColor;
    public Texture2D bgTexture;
    public Texture2D headerTexture;

    public float headerHeight;
    public float headerY;

    int buttonHeight;
    int buttonWidth;

    /// <summary>
    /// Lowered once per Draw. EasyButton reports a press only below zero and sets 5 after one, so a
    /// press in Draw N blocks presses until Draw N+6, when the value reaches -1.
    /// </summary>
    int buttonPressDelay;

    /// <summary>
    /// Pixel distance above the screen centre at which the top of the first row starts, because
    /// EasyRect centres each row half a button below its offset.
    /// </summary>
    public float buttonAreaHeight;

    MenuState state;

    void Awake()
    {
        state = MenuState.main;
        GUIControl.Add(this);
        // Any player left over from an earlier scene is destroyed when the title menu starts.
        if (Player.inst)
            Destroy(Player.inst.go);
    }

    #region IDrawable implementation

    public void Draw()
    {
        buttonPressDelay--;

        EGUI.DrawScreenBackground(bgColor);

        // The header height is a fraction of the screen height, with a 16:9 width: on a 1080-pixel
        // screen, headerHeight 0.3 gives 324 x 576. headerY raises it by a fraction of the screen
        // height.
        var headerSize = Screen.height * headerHeight;
        EGUI.DrawQuad(EGUI.CenteredRect(EGUI.screenRect.center - new Vector2(0, Screen.height * headerY), headerSize * 16 / 9, headerSize), headerTexture, string.Empty);

        switch (state)
        {
            case MenuState.main:
                MainMenu();
                break;
            case MenuState.chooseLevel:
                ChooseLevelMenu();
                break;
            case MenuState.settings:
                SettingMenu();
                break;
            case MenuState.scores:
                Scores();
                break;
            case MenuState.credits:
                Credits();
                break;
        }
    }

    public bool drawEnabled
    {
        get
        {
            // Assignments are ignored; visibility depends only on the loaded scene name.
            return Application.loadedLevelName == "MenuScreen";
        }
        set
        {
            //don't undo
        }
    }

    #endregion

    void MainMenu()
    {
        int offset = 0;
        buttonHeight = (int)(Screen.height * 0.075f);
        buttonWidth = Screen.width / 4;

        // "Start Game" opens campaign level 0; the Choose level page uses indexes 1 to 4.
        CampaignLevelButton(0, "Start Game", ref offset);

        if (EasyButton("Choose level...", ref offset))
            state = MenuState.chooseLevel;
        // Adds half a button of extra gap below "Choose level...".
        offset += buttonHeight / 2;

        if (EasyButton("Settings", ref offset))
            state = MenuState.settings;
        if (EasyButton("Scores", ref offset))
            state = MenuState.scores;
        if (EasyButton("Credits", ref offset))
            state = MenuState.credits;

        if (EasyButton("Exit game", ref offset))
            Application.Quit();
    }

    void ChooseLevelMenu()
    {
        int offset = 0;
        buttonHeight = (int)(Screen.height * 0.075f);
        buttonWidth = Screen.width / 4;

        if (EasyButton("Return to Main", ref offset))
            state = MenuState.main;

        var levels = new[] {
            "Level 1 - Karak Magar",
            "Level 2 - Azan Valar",
            "Level 3 - Kel Gezil",
            "Final Level - The Core"
        };
        // The bound of 4 matches the length of the levels array.
        for (int i = 0; i < 4; i++)
        {
            CampaignLevelButton(i + 1, levels[i], ref offset);
        }
    }

    void SettingMenu()
    {
        int offset = 0;
        var smallButtonHeight = (int)(Screen.height * 0.05f);
        buttonHeight = smallButtonHeight;
        buttonWidth = Screen.width / 4;

        if (EasyButton("Return to Main", ref offset))
            state = MenuState.main;

        SoundManager.inst.soundsEnabled = GUI.Toggle(EasyRect(ref offset), SoundManager.inst.soundsEnabled, "Sounds");

        GUI.Label(EasyRect(ref offset), "Difficulty");
        // The difficulty grid is one column, four small heights tall. The rows after it keep this
        // fourfold height because buttonHeight is not reset.
        buttonHeight = smallButtonHeight*4;
        // Option labels are the enum names. The cast back relies on enDifficulty values equalling
        // their positions 0, 1, 2 and so on.
        var enumOptions = ((enDifficulty[])System.Enum.GetValues(typeof(enDifficulty))).Select(d => d.ToString()).ToArray();
        SettingManager.inst.settings.difficulty = (enDifficulty)GUI.SelectionGrid(EasyRect(ref offset), (int)SettingManager.inst.settings.difficulty, enumOptions, 1);

        // Half of the current buttonHeight, which is now four small heights, so the gap equals two
        // small heights.
        offset += buttonHeight/2;

        GUI.Label(EasyRect(ref offset), "Player character");
        // The labels come only from non-null player prefabs.
        enumOptions = GameC.inst.playerPrefabs.Where(pp => pp != null).Select(pp => pp.entityName).ToArray();
        GameC.inst.playerPrefabIndex = GUI.Toolbar(EasyRect(ref offset), GameC.inst.playerPrefabIndex, enumOptions);

        offset += buttonHeight/2;

        GUI.Label(EasyRect(ref offset), "Control style");
        enumOptions = new[] { "Keyboard", "Mouse" };

        // The toolbar index is cast straight to PlayerControlType, in the order Keyboard, then
        // Mouse.
        GameC.inst.playerControlType = (PlayerControlType)GUI.Toolbar(EasyRect(ref offset), (int)GameC.inst.playerControlType, enumOptions);
    }


    /// <summary>
    /// Sets no sizes itself, so it reuses the buttonHeight and buttonWidth left by the main menu
    /// that switched here.
    /// </summary>
    void Scores()
    {
        int offset = 0;
        if (EasyButton("Return to Main", ref offset))
            state = MenuState.main;

        // One label row for each saved player data entry, showing its player level, chapter and
        // part.
        foreach (var pdata in PlayerDataSaving.inst.playerDatas)
        {
            GUI.Label(EasyRect(ref offset), string.Format("Player level {0}, Chapter {1} - Part {2}", pdata.playerLevel, pdata.chapter, pdata.level));
        }
    }


    void Credits()
    {
        int offset = 0;
        buttonHeight = (int)(Screen.height * 0.055f);
        buttonWidth = Screen.width / 4;
        if (EasyButton("Return to Main", ref offset))
            state = MenuState.main;

        // A single 500-pixel-tall label holds the whole credits text.
        buttonHeight = 500;
        GUI.Label(EasyRect(ref offset), "<size=24>Credits\n\n</size><size=20><b>WELTERA</b>\nStory writing, 2D art\n\n<b>GALMEREX</b>\nUnity ape, 3D art</size>");
    }

    /// <summary>
    /// Clears the current level's room-start dialog prefab before changing to the named scene, then
    /// stops this menu from being drawn.
    /// </summary>
    void SpecificLevelButton(string levelName, string levelDescription, ref int offset)
    {
        if (EasyButton(levelDescription, ref offset))
        {
            GameC.inst.currentLevel.roomStartDialogPrefab = null;
            GameC.inst.ChangeLevel(levelName, true, true);
            GUIControl.Remove(this);
        }
    }

    /// <summary>
    /// Starts campaign level index at sub-level 0 through GameC and unregisters this menu so it
    /// stops drawing.
    /// </summary>
    void CampaignLevelButton(int index, string levelDescription, ref int offset)
    {
        if (EasyButton(levelDescription, ref offset))
        {
            GameC.inst.StartCampaignLevel(index, 0, true);
            GUIControl.Remove(this);
        }
    }

    bool EasyButton(string Text, ref int offset)
    {
        // GUI.Button is evaluated first, so the button is still drawn during the delay; only the
        // press is ignored.
        bool result = GUI.Button(EasyRect(ref offset), Text) && buttonPressDelay < 0;
        if (result)
            buttonPressDelay = 5;
        return result;
    }

    Rect EasyRect(ref int offset)
    {
        // Uses the current buttonHeight and buttonWidth, then moves the offset down by the height
        // plus a 5-pixel gap for the next row.
        var rect = EGUI.CenteredRect(EGUI.screenRect.center + new Vector2(0, -buttonAreaHeight + buttonHeight / 2 + offset), buttonWidth, buttonHeight);
        offset += buttonHeight + 5;
        return rect;
    }
}
