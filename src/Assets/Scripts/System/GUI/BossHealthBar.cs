/*
 * Draws a boss health bar as a half-screen-wide strip centred near the top, reusing the base bar
 * and adding an absorb segment plus name and health text.
 */
using UnityEngine;

public class BossHealthBar : HealthBar {
	protected int yOffset;

	private GUIStyle style;

	public override void Awake () {
		base.Awake ();

		size = new int[] { (int)(Screen.width*0.5f), 25 };
		borderWidth = 6;
		yOffset = 30;
	}

    protected override void DrawBar(Rect hpBgRect) {

		if (style == null) {
			style = new GUIStyle("Label");
			style.alignment = TextAnchor.MiddleCenter;
			style.fontSize = 20;
			style.normal.textColor = Color.white;
		}

        hpBgRect = new Rect(Screen.width / 2 - size[0] / 2, yOffset, size[0], size[1]);
        base.DrawBar(hpBgRect);

		float absorb = owner.buffManager.absorbAmount;
		if ( absorb > 0 ) {
			Rect absorbRect = hpBgRect;
			// The absorb segment starts where the health fill ends; with an 800px bar, max 100 and
			// absorb 10 it is 800*10*3/100 = 240px wide.
			absorbRect.xMin += size[0] * owner.health.AmountPercentage;
			absorbRect.width = size[0] * absorb*3 / owner.health.max;
			Color c = new Color( 0.2f,0.3f,0.7f );
			EGUI.DrawQuad( absorbRect, c );
		}

		string tx = string.Format("{0}{1}", (int)owner.health.amount, absorb > 0 ? "+"+((int)absorb).ToString() : string.Empty );
		EGUI.DrawOutlinedText( hpBgRect, string.Format("{0} {1}/{2}", owner.entityName, tx, (int)owner.maxHealth), style, Color.black, 1);
    }
}
