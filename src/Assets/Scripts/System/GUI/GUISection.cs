/*
 * Base for immediate-mode GUI panels: Init registers the panel with GUIControl, which calls Draw
 * each OnGUI pass while drawEnabled is true, and RemoveFromGUI unregisters it; the protected
 * helpers forward to EGUI.
 */
using UnityEngine;

public abstract class GUISection : IDrawable {

	public GUIStyle style;

	public abstract void Draw();

	public virtual bool drawEnabled { get; set; }
    protected GUIControl guiControl { get { return GUIControl.inst; } }

	public virtual void Init() {
		GUIControl.Add( this );
	}
	
	public void RemoveFromGUI() {
		GUIControl.Remove( this );
	}

    
	protected void DrawQuad ( Rect position, Texture2D texture ) {
		EGUI.DrawQuad( position, texture, string.Empty );
	}

	protected Color ChangeColorAlpha( Color col, float alpha) {
		return EGUI.ChangeColorAlpha( col, alpha );
	}
	protected Texture2D solidColorTex( Color color, bool setNewAlpha = false, float alpha = 1.0f ) {
		return EGUI.SolidColorTex( color, setNewAlpha, alpha );
	}
}
