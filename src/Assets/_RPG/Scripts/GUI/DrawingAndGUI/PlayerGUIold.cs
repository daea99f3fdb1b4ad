/*
 * Draws the older immediate-mode player HUD: a 740 by 130 panel at the bottom centre of the screen
 * holding health and mana bars, six skill slots and an experience bar. Draw recomputes the layout
 * through SetRects, opens a GUILayout area so every inner rect is relative to the panel, and
 * layers background, bars, skills, foreground texture and experience bar in that order. Skills
 * come from the six-slot skills array, which other code fills, and player data always comes from
 * Player.inst.
 */
using NsSkill;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     Keeps track of the player, draws players GUI and Effects
/// </summary>
public class PlayerGUIold: MonoBehaviour, IDrawable
{
    protected Rect area;
    protected Rect foregroundRect;
    public Texture2D backgroundTex;
    public Texture2D foregroundTex;
    public Texture2D barTex;
    public Texture2D skillBgTex;
    protected Rect healthBarRect;
    protected Rect manaBarRect;
    private ResourceBar healthBar;
    private ResourceBar manaBar;
    public Color healthColor;
    public Color manaColor;
    public Color resourceRestorableColor;
    public Color resourceBgColor;
	public Color notEnoughManaColor;
    protected Rect experienceRect;
    public Color experienceColor;

    protected Rect[] skillRects;
    public Color skillCdColor;
    protected Vector2 areaMax;
    protected Vector2 areaMin;

    public Skill[] skills;
    public GUIStyle hotkeyStyle;
    public GUIStyle style;

    #region IDrawable implementation

    /// <summary>
    /// Computed on every read: drawing is wanted only in a battle scene with no dialog open, and
    /// assigned values are ignored.
    /// </summary>
    public bool drawEnabled
    {
        get { return !DialogC.inst.dialogOn && GameC.isBattleScene; }
        set { }
    }

    #endregion

    protected Player player
    {
        get { return Player.inst; }
    }

    public void Awake()
    {
        // Both arrays are fixed at six entries, matching the six hotkey labels Q, W, E, R, T and
        // SB used in DrawSkills.
        skills = new Skill[6];
        skillRects = new Rect[6];
        if (!backgroundTex || !foregroundTex)
            Debug.LogWarning("PLAYERGUI - Textures missing");
        SetRects();
        style = new GUIStyle();
        style.fontSize = 18;
        style.alignment = TextAnchor.MiddleCenter;
        style.normal.textColor = new Color(0.9f, 1f, 1f, 1f);
        healthBar = new ResourceBar(new Rect(), healthColor, resourceRestorableColor, resourceBgColor, barTex, style,
            "Your health. You die if it goes to 0.");
        manaBar = new ResourceBar(new Rect(), manaColor, resourceBgColor, resourceBgColor, barTex, style,
            "Mana. Used for abilities");
        hotkeyStyle = new GUIStyle();
        hotkeyStyle.fontSize = 18;
        hotkeyStyle.alignment = TextAnchor.LowerRight;
        hotkeyStyle.normal.textColor = new Color(1f, 1f, 1f, 1f);
        hotkeyStyle.contentOffset = new Vector2(0f, 25f);
        if (player != null)
        {
            enabled = true;
        }
    }

    private void SetRects()
    {
        float width = 740f;
        float height = 130f;
        // Centres the panel horizontally and pins it to the bottom edge; on a 1920 by 1080 screen
        // it spans x 590 to 1330 and y 950 to 1080.
        this.area = new Rect(Screen.width / 2 - (width / 2), Screen.height - height, width, height);
        Vector2 barSize = new Vector2(100f, 40f);
        healthBar.area = new Rect(53f, 35f, barSize.x, barSize.y);
        manaBar.area = new Rect(53f, 79f, barSize.x, barSize.y);
        // The experience bar keeps a 56 px margin on each side, so it is 628 px wide.
        experienceRect = new Rect(56f, 10f, width - 112f, 10f);
        for (int i = 0; i < 6; i++)
        {
            // Slots step 82.5 px from x 180; the sixth starts at 592.5 and ends at 656.5, inside
            // the 740 px panel.
            skillRects[i] = new Rect(180f + i * 82.5f, 35f, 64f, 64f);
        }
    }

    public void Draw()
    {
        if (GameC.isBattleScene)
        {
            // Layout is rebuilt on each call so the panel follows changes in screen size.
            SetRects();
            GUILayout.BeginArea(this.area);
            Rect forRect = new Rect(0f, 0f, this.area.width, this.area.height);
            EGUI.DrawQuad(forRect, this.backgroundTex, string.Empty);
            DrawHealthAndManaBar();
            DrawSkills();
            // The foreground texture is drawn after the bars and skills so it frames them; the
            // experience bar comes after it and stays on top.
            EGUI.DrawQuad(forRect, this.foregroundTex, string.Empty);
            DrawExpBar();
            GUILayout.EndArea();

        }
    }

    private void DrawHealthAndManaBar()
    {
        healthBar.Draw(player.health);
        manaBar.Draw(player.mana);
    }

    private void DrawExpBar()
    {
        Rect barRect = this.experienceRect;
        int experience = (int) player.loot.experience;
        barRect.width *= experience / player.experienceRequiredForLevelUp;
        EGUI.DrawQuad(experienceRect, resourceBgColor, string.Empty);
        EGUI.DrawQuad(barRect, experienceColor, string.Empty);
        EGUI.DrawOutlinedText(experienceRect, string.Format("Level {0} - Experience {1} / {2}", player.playerLevel,
            experience, player.experienceRequiredForLevelUp), style, Color.black, 1);
    }

    private void DrawSkills()
    {
        for (int i = 0; i < 6; i++)
        {
            Skill currentSkill = skills[i];
            if (currentSkill != null)
            {
                // Darkens the slot from its top, with the height scaled by the remaining cooldown
                // value; for 0.5, a 64 px slot gets a 32 px overlay.
                if (skills[i].GetRemainingCd(true) > 0f)
                {
                    Rect cdRect = skillRects[i];
                    cdRect.height *= skills[i].GetRemainingCd(true);
                    EGUI.DrawQuad(cdRect, skillCdColor, string.Empty);
                }
				if(!skills[i].enoughMana)
				{
					EGUI.DrawQuad(skillRects[i], notEnoughManaColor, string.Empty);
				}
                // The hotkey label is picked by slot index, so slot 5 shows SB.
                EGUI.DrawOutlinedText(skillRects[i], new[] {"Q", "W", "E", "R", "T", "SB"}[i], hotkeyStyle, Color.blue,
                    1);
            }
            // The frame is drawn for every slot, empty or not, at 1.25 times the slot size.
            EGUI.DrawQuad(EGUI.ChangeRectSize(skillRects[i], 1.25f), skillBgTex, string.Empty);
        }
    }
}
