/*
 * Draws a small bar above an enemy through GUIControl: Awake registers it and sizes the bar from
 * max health, Draw projects a point above the enemy to the screen and centres the bar there, and
 * DrawBar paints a dark border and the health fill.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour, IDrawable {
	public Color healthColor;
	public Color hpBgColor;
	public Color bgColor;

	protected Vector3 posOffset;
	protected int[] size;
	protected int borderWidth;
	protected Enemy owner;

	public virtual void Awake() {
		owner = GetComponent<Enemy>();
		// A 100-HP enemy gets a 106 by 14 bar.
		size = new int[]{ (int)owner.health.max + 6  ,14};
		posOffset = new Vector3( 0, 2.1f,0.5f );
		bgColor = new Color( 0,0,0,0.7f );
		hpBgColor = new Color( 0.2f,0.1f,0,0.5f );
		healthColor = new Color( 0,.5f,0, 0.5f );
		borderWidth = 3;
		GUIControl.Add( this );
	}

	public bool drawEnabled {
		get {
			return owner && owner.alive && tag == "Enemy" && owner.enemyVars.room
					&& owner.enemyVars.room.roomIsActive && !GameC.inst.defeated;
		} set { }
	}


	public virtual void Draw() {
		if ( !owner || !owner.alive ) {
			GUIControl.Remove( this );
			return;
		}

		Vector3 pos = owner.pos + posOffset;
		Vector2 point = EGUI.WorldToScreen( pos );

		Rect hpBgRect = EGUI.CenteredRect(point, size[0], size[1]);
		DrawBar( hpBgRect );
	}


	protected virtual void DrawBar( Rect hpBgRect ) {
		float hpPer = owner.health.AmountPercentage;
		// Colour shifts from green to red as health drops: full health gives r 0.1, g 0.8; empty
		// gives r 0.8, g 0.2.
		healthColor.r = (1-hpPer)*0.7f + 0.1f;
		healthColor.g = hpPer*0.6f+0.2f;

		Rect hpRect = hpBgRect;
		hpRect.width *= owner.health.AmountPercentage;
				
		// Black
		Rect bgRect = EGUI.CenteredRect( hpBgRect.center, size[0]+borderWidth, size[1]+borderWidth );
		EGUI.DrawQuad( bgRect, bgColor );
		// Health
		EGUI.DrawQuad( hpRect, healthColor );
	}
}
