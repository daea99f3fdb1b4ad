/*
 * Shows a short-lived text label at a fixed screen position through GUIControl, which it joins in
 * Awake. Create sets up the object and replaces the defaults that Awake sets. Each Draw moves the
 * label up, draws it with an outline, fades it and removes it once its duration has passed.
 */
using UnityEngine;

public class FloatingScreenText : MonoBehaviour, IDrawable
{
	public Color mainColor;
	public Color bgColor;
	protected Rect area;
	protected int number;
	protected float spawnTime;
	protected float duration;
	protected string text;
	protected bool fade;
	public float rising;
	protected int areaSize;
	public Vector2 pos;
	GUIStyle style;
	
	void Awake()
	{
		style = DefaultStuff.inst.guiStyles.damageFloatingText;
		spawnTime = Time.time;
		areaSize = 5;
		GUIControl.Add(this);
	}
	
	public static void Create(string fText, Vector2 startPosition, int fontSize = 40, float dur = 1f, bool fades = true, float rises = 0, bool useOutline = true)
	{
		GameObject go = new GameObject("ZFloating text");
		// AddComponent runs Awake at once, so the spawn time and registration are set here. The
		// style Awake picked is then replaced with a private copy, so the fade in Draw leaves the
		// shared style alone.
		FloatingScreenText ft = go.AddComponent<FloatingScreenText>();
		ft.text = fText;
		ft.duration = dur;
		ft.pos = startPosition;
		ft.rising = rises;
		ft.style = new GUIStyle(DefaultStuff.inst.guiStyles.floatingText);
		ft.style.fontSize = fontSize;
		ft.fade = fades;
	}
	
	public bool drawEnabled {
		get {
			return GameC.isBattleScene;
		}
		set {}
	}
	
	public void Draw()
	{
		// GUI y grows downward, so subtracting moves the label up by rising pixels per second.
		pos.y -= rising * Time.deltaTime;
		area = new Rect(pos.x, pos.y, areaSize, areaSize);
		EGUI.DrawOutlinedText(area, text, style, Color.black, 1);
		if(fade)
		{
			// Alpha is the square root of the remaining fraction of life. With duration 1, after
			// 0.75 s alpha is sqrt(0.25) = 0.5. It is written after drawing, so it shows on the
			// next Draw.
			float alpha = Mathf.Sqrt(1f - (Time.time - spawnTime) / duration);
			style.normal.textColor = EGUI.ChangeColorAlpha(style.normal.textColor, alpha);
		}
		if(Time.time - spawnTime > duration)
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
