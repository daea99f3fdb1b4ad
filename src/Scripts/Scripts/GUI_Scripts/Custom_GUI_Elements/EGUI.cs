/*
 * Static helpers for Unity's immediate-mode GUI: rectangle math, world-to-GUI conversion, colored
 * and textured quads, outlined text, tooltips and full-screen backgrounds. Most draw helpers call
 * GUI functions directly, so they work only inside OnGUI. Several change a style or GUI.skin for a
 * moment and put the old value back before returning.
 */
using UnityEngine;

public static class EGUI
{
    private static Texture2D _staticRectTexture;
    private static GUIStyle _staticRectStyle;

    /// <summary>
    /// Draw text with border.
    /// </summary>
    /// <param name="position">Area</param>
    /// <param name="style">Style</param>
    /// <param name="outColor">Color of the text border</param>
    /// <param name="borderWidth">Width of the border</param>
    public static void DrawOutlinedText(Rect position, string text, GUIStyle style, Color outColor, int borderWidth = 1)
    {
        // Draws four copies in outColor, shifted borderWidth left, right, up and down, then the
        // text in its own color on top; with borderWidth 2 at x=10, the side copies land at x=8
        // and x=12. The caller's style is changed only until the last label, and position is a
        // copy.
        Color inColor = style.normal.textColor;
        style.normal.textColor = outColor;
        position.x -= borderWidth;
        GUI.Label(position, text, style);
        position.x += borderWidth * 2;
        GUI.Label(position, text, style);
        position.x -= borderWidth;
        position.y -= borderWidth;
        GUI.Label(position, text, style);
        position.y += borderWidth * 2;
        GUI.Label(position, text, style);
        position.y -= borderWidth;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
    }

    public static void DrawTextAtPoint(Vector3 position, string text, int fontSize, Color fontColor, bool outlined = true)
    {
        Vector2 point = WorldToScreen(position);
        // The 300x200 box starts 100 left of and 50 above the point, so a point at (400,300) gives
        // a rect at (300,250) whose center is (450,350).
        Rect area = new Rect(point.x - 100, point.y - 50, 300, 200);
        GUIStyle style = new GUIStyle();

        style.fontSize = fontSize;
        style.alignment = TextAnchor.MiddleCenter;
        style.normal.textColor = fontColor;

        if (outlined)
        {
            DrawOutlinedText(area, text, style, Color.black);
        }
        else
        {
            GUI.Label(area, text, style);
        }
    }

    /// <summary>
    /// Adds a color change effect to a text
    /// </summary>
    public static string TextFadeIn(string wholeText, int start, float time, int textRate = 50, string colorString = "#00000000")
    {
        // Characters before index show normally and the rest are wrapped in a color tag that uses
        // colorString. For example, start 0, time 0.1 and textRate 50 give index 5, so five
        // characters show; once index reaches the length, no tag is added.
        int index = Mathf.Max((int)(start + time * textRate), 0);

        if (index < wholeText.Length)
        {
            wholeText = wholeText.Insert(index, "<color=" + colorString + ">");
            wholeText += "</color>";
        }
        return wholeText;
    }

    /// <summary>
    /// Convert a world position to screen position
    /// </summary>
    public static Vector2 WorldToScreen(Vector3 position)
    {
        if (Camera.main != null)
        {
            Vector3 point = Camera.main.WorldToScreenPoint(position);
            // Unity's screen y grows upward from the bottom while GUI y grows downward from the
            // top, so y is flipped against Screen.height.
            return new Vector2(point.x, Screen.height - point.y);
        }
        else
        {
            Debug.Log("No camera!");
            // With no main camera, every point maps to (1,1), near the top-left corner.
            return Vector2.one;
        }
    }

    /// <summary>
    /// Draw a tooltip that is guaranteed to remain visible
    /// </summary>
    /// <param name="pos">Position Note* goes to top left corner, not centered!</param>
    /// <param name="style">The style of the tooltip</param>
    public static void DrawTooltip(Vector2 pos, string text, float width, GUIStyle style, bool outLinedText = true)
    {
        if (text == string.Empty)
        {
            return;
        }

        float height = style.CalcHeight(new GUIContent(text), width);

        // Only the right and bottom edges are clamped: with Screen.width 800, width 200 and pos.x
        // 700, pos.x becomes 600.
        if (pos.x + width > Screen.width)
        {
            pos.x = Screen.width - width;
        }

        if (pos.y + height > Screen.height)
        {
            pos.y = Screen.height - height;
        }

        var rect = new Rect(pos.x, pos.y, width, height + 10);

        if (outLinedText)
        {
            GUI.Box(rect, string.Empty);
            DrawOutlinedText(rect, text, style, Color.black, 2);
        }
        else
        {

            GUI.Box(rect, string.Empty);
            GUI.Box(rect, text, style);
        }
    }

    public static Rect CenteredSquareRect(Vector2 position, float size)
    {
        return new Rect(position.x - size / 2, position.y - size / 2, size, size);
    }    

    public static Rect CenteredSquareRect(float x, float y, float size)
    {
        return CenteredSquareRect(new Vector2(x, y), size);
    }

    public static Rect CenteredRect(Vector2 position, float sizeX, float sizeY)
    {
        return new Rect(position.x - sizeX / 2, position.y - sizeY / 2, sizeX, sizeY);
    }

    public static Rect ChangeRectSize(Rect rect, float multiplier)
    {
        // Scales about the center, so a 100x40 rect times 1.15 becomes 115x46 with the same
        // center.
        return CenteredRect(rect.center, rect.width * multiplier, rect.height * multiplier);
    }

    public static void DrawRectWithBorder(Rect rect, Texture2D innerTex, Color borderColor, float borderWidth = 4)
    {
        Rect borderRect = new Rect(
            rect.xMin - borderWidth,
            rect.yMin - borderWidth,
            rect.width + (borderWidth * 2f),
            rect.height + (borderWidth * 2f)
            );

        // The border quad is larger by borderWidth on every side and is drawn first, so the inner
        // quad covers all of it but a frame.
        DrawQuad(borderRect, borderColor, string.Empty);
        DrawQuad(rect, innerTex, string.Empty);
    }

    public static void DrawQuad(Rect position, Texture2D texture, string toolTip = "")
    {
        // The skin's box background is swapped only for this call and then restored, so other
        // boxes keep their look.
        var original = GUI.skin.box.normal.background;
        GUI.skin.box.normal.background = texture;
        if (toolTip == string.Empty)
        {
            GUI.Box(position, GUIContent.none);
        }
        else
        {
            GUI.Box(position, new GUIContent(string.Empty, toolTip));
        }

        GUI.skin.box.normal.background = original;
    }

    public static void DrawQuad(Rect position, Color color, string toolTip = "")
    {
        if (_staticRectTexture == null)
            _staticRectTexture = new Texture2D(1, 1);

        if (_staticRectStyle == null)
            _staticRectStyle = new GUIStyle();

        // Apply uploads the changed pixel. The one lazily created texture and style are shared by
        // every call of this overload and recolored each time.
        _staticRectTexture.SetPixel(0, 0, color);
        _staticRectTexture.Apply();

        _staticRectStyle.normal.background = _staticRectTexture;

        if (toolTip == string.Empty)
        {
            GUI.Box(position, GUIContent.none, _staticRectStyle);
        }
        else
        {
            GUI.Box(position, new GUIContent(string.Empty, toolTip), _staticRectStyle);
        }

    }

    public static void DrawBoxWithOutlinedText(Rect position, string text, string tooltip, GUIStyle style, Color outColor)
    {
        GUI.Box(position, string.Empty, style);
        Texture2D oTex = style.normal.background;
        // Clearing the background keeps the outline labels from redrawing the box drawn above.
        // Both values are restored before the last label, which carries the tooltip.
        style.normal.background = null;
        Color oColor = style.normal.textColor;
        style.normal.textColor = outColor;
        int borderW = 1;
        position.x -= borderW;
        GUI.Label(position, text, style);
        position.x += borderW * 2;
        GUI.Label(position, text, style);
        position.x -= borderW;
        position.y -= borderW;
        GUI.Label(position, text, style);
        position.y += borderW * 2;
        GUI.Label(position, text, style);
        position.y -= borderW;
        style.normal.background = oTex;
        style.normal.textColor = oColor;
        GUI.Label(position, new GUIContent(text, tooltip), style);
    }

    public static void DrawScreenBackground(Texture2D texture)
    {
        DrawQuad(screenRect, texture, string.Empty);
    }

    public static void DrawScreenBackground(Texture2D texture, Color c)
    {
        GUI.color = c;
        GUI.DrawTexture(screenRect, texture);
        // Resets the tint to white, not to the value GUI.color had on entry.
        GUI.color = Color.white;
    }

    public static void DrawScreenBackground(Color color)
    {
        DrawQuad(screenRect, color, string.Empty);
    }

    /// <summary>
    /// A new rect sized to the current screen is built on each read, so it follows resolution
    /// changes.
    /// </summary>
    public static Rect screenRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

    public static Color ChangeColorAlpha(Color col, float alpha)
    {
        return new Color(col.r, col.g, col.b, alpha);
    }

    public static Texture2D SolidColorTex(Color color, bool setNewAlpha = false, float alpha = 1)
    {
        Texture2D tex = new Texture2D(1, 1);
        if (setNewAlpha)
        {
            color = new Color(color.r, color.g, color.b, alpha);
        }
        tex.SetPixel(0, 0, color);
        tex.Apply();
        return tex;
    }
}
