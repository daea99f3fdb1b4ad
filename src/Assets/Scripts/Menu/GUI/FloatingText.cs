/*
 * Shows a text label anchored to a world position, such as a heal or damage number, and reports
 * itself drawable only in a battle scene. The static factories create a GameObject whose transform
 * holds the anchor. Each Draw may lift the anchor, then projects it to the screen and draws the
 * text outlined. It also fades the text and destroys the object once its lifetime, measured with
 * GameTime, has passed.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour, IDrawable
{
	public Color mainColor;
	public Color bgColor;
	protected Rect area;
	protected int number;
	protected float spawnTime;
	protected float duration;
	protected string text;
	protected enAttackType attackType;
	protected bool fade;
	protected bool rising;
	protected int areaSize;
	GUIStyle style;
	
	/// <summary>
	/// The anchor is the transform position, so moving the GameObject moves the label.
	/// </summary>
	Vector3 pos { get { return transform.position; } }
	
	void Awake()
	{
		style = DefaultStuff.inst.guiStyles.damageFloatingText;
		spawnTime = GameTime.time;
		areaSize = 5;
		GUIControl.Add(this);
	}
	
	public static FloatingText NonDamageText(string fText, Vector3 startPosition, int fontSize = 16, float dur = 1f, bool fades = true, bool rises = true, float zOffset = 2, bool useOutline = true, GUIStyle style = null)
	{
		GameObject go = new GameObject("ZFloating text");
		// The label starts zOffset units above startPosition; with the default 2 it sits two world
		// units above the given point.
		go.transform.position = startPosition + Vector3.up * zOffset;
		// Awake runs inside AddComponent, so the fields set after this override its defaults.
		FloatingText ft = go.AddComponent<FloatingText>();
		ft.text = fText;
		ft.duration = dur;
		ft.rising = rises;
		// Both branches copy the style, so the per-instance fade never changes the template style.
		if(style == null)
			ft.style = new GUIStyle(DefaultStuff.inst.guiStyles.floatingText);
		else
			ft.style = new GUIStyle(style);
		ft.style.fontSize = fontSize;
		ft.fade = fades;
		return ft;
	}
	
	public static FloatingText HealNumber(float amount, Vector3 startPosition, int fontSize = 16, float dur = 0.7f, bool fades = true)
	{
		// The int cast truncates toward zero, so 12.9 becomes "+12". Heal numbers do not rise.
		return NonDamageText("+" + (int)amount, startPosition, fontSize, dur, fades, false, 2f, true, DefaultStuff.inst.guiStyles.healingFloatingText);
	}
	
	public static FloatingText DamageNumber(float amount, Vector3 startPosition, enAttackType attackTyp, int fontSize = 16, float dur = 0.7f, bool fades = true)
	{
		// Uses the damage style and the same truncation as HealNumber, and does not rise.
		return NonDamageText(((int)amount).ToString(), startPosition, fontSize, dur, fades, false, 2f, true, DefaultStuff.inst.guiStyles.damageFloatingText);
	}
	
	public bool drawEnabled {
		get {
			return GameC.isBattleScene;
		}
		set {}
	}
	
	public void Draw()
	{
		// Rising moves the anchor up 0.3 world units per second and halts while the game is
		// paused.
		if(rising && !GameC.paused)
			transform.Translate(Time.deltaTime * Vector3.up * 0.3f);
		// Projecting on every Draw keeps the label over its world point as the camera moves.
		Vector2 screenPos = EGUI.WorldToScreen(pos);
		area = new Rect(screenPos.x, screenPos.y, areaSize, areaSize);
		EGUI.DrawOutlinedText(area, text, style, Color.black, 1);
		if(fade)
		{
			float alpha = Mathf.Sqrt(1f - (GameTime.time - spawnTime) / duration);
			style.normal.textColor = EGUI.ChangeColorAlpha(style.normal.textColor, alpha);
		}
		if(GameTime.time - spawnTime > duration)
		{
			GUIControl.Remove(this);
			Destroy(gameObject);
		}
	}
	
	void OnDestroy()
	{
		if(GUIControl.inst)
			GUIControl.Remove(this);
	}
}
