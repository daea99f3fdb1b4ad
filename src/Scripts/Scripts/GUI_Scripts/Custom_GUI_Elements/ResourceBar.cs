/*
 * Draws a horizontal bar for a Resource in layers: the background, the restorable part up to
 * currentMax, the current amount, an enlarged border texture and the amount/max text.
 */
using UnityEngine;

/// <summary>
/// Health/mana resource bar
/// </summary>
public struct ResourceBar
{
	public Rect area;
	Texture2D borderTex, resourceTex, resourceRestorableTex, bgTex;
	GUIStyle style;
    string tooltip;

    public ResourceBar(Rect Area, Color resourceColor, Color resourceRestorableColor, Color bgColor, Texture2D BorderTex, GUIStyle Style, string toolTip = "")
    {
        area = Area;
        resourceTex = EGUI.SolidColorTex(resourceColor);
		resourceRestorableTex = EGUI.SolidColorTex(resourceRestorableColor);
		bgTex = EGUI.SolidColorTex(bgColor);
        borderTex = BorderTex;
        style = Style;
        tooltip = toolTip;
    }

	/// <summary>
	/// Draws the bar
	/// </summary>
	/// <param name="res">Resource of the object to use for the bar</param>
	public void Draw(Resource res)
	{
		// Widths scale with each value's share of max: amount 30, currentMax 80 and max 100 on a
		// 200-wide bar give widths of 60 and 160.
		float resourcePercent = res.amount / res.max;
		float resourceRestorablePercent = res.currentMax / res.max;

		EGUI.DrawQuad(area, bgTex ,tooltip);
		Rect resourceRestorableArea = area;
		resourceRestorableArea.width *= resourceRestorablePercent;
		Rect resourceArea = area;
		resourceArea.width *= resourcePercent;
		EGUI.DrawQuad(resourceRestorableArea, resourceRestorableTex);
		if (resourceArea.width > 0)
			EGUI.DrawQuad(resourceArea, resourceTex);
		// The border is drawn last, over the fills, at 1.15 times the bar's size about the same
		// center.
		EGUI.DrawQuad(EGUI.ChangeRectSize(area, 1.15f), borderTex);
		EGUI.DrawOutlinedText(area, ((int)res.amount).ToString() + "/" + ((int)res.max).ToString(), style, Color.black);
	}
}
