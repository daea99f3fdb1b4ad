/*
 * Draws a full-screen texture that fades in over the given time, holds while a loading screen is
 * up, then fades out and removes itself from GUIControl. TransitionThroughBlack registers the
 * drawable and runs the fade-in on GUIControl's coroutine host. The fade-in starts the fade-out as
 * a separate coroutine, so the returned Coroutine completes when the screen is fully covered, not
 * when the fade-out ends.
 */
using System.Collections;
using UnityEngine;

public class UITransition : IDrawable
{
    public Color color;
    public bool enabled;
    public Texture2D texture;

    public static Coroutine TransitionThroughBlack(float time, Texture2D texture, bool fadeBackToo = true)
    {
        var transition = new UITransition();
        transition.enabled = true;
        transition.texture = texture;
        GUIControl.Add(transition);

        return GUIControl.inst.StartCoroutine(transition.TransitionStart(time, texture, fadeBackToo));
    }

    IEnumerator TransitionStart(float time, Texture2D texture, bool fadeBackToo)
    {
        color = Color.white;
        float alpha = 0;
        while (alpha < 1)
        {
            alpha += Time.deltaTime / time;
            color = new Color(alpha, alpha, alpha, alpha);
            yield return null;
        }

        GUIControl.inst.StartCoroutine(TransitionEnd(fadeBackToo ? time : 0.05f, texture));
    }

    IEnumerator TransitionEnd(float time, Texture2D texture)
    {
        float alpha = 1;
        yield return new WaitForSeconds(0.05f);

        while (GameC.isLoadingScreen) //wait for loading screen to disappear
        {
            yield return null;
        }

        while (alpha > 0)
        {
            // Without fadeBackToo the time is 0.05 s, so at 60 fps alpha drops by about a third
            // each frame and clears in about three frames.
            alpha -= Time.deltaTime / time;
            color = EGUI.ChangeColorAlpha(color, alpha);
            yield return null;
        }

        enabled = false;
        GUIControl.Remove(this);
    }

    #region IDrawable
    public bool drawEnabled
    {
        get { return enabled; }
        set { }
    }

    public void Draw()
    {
        EGUI.DrawScreenBackground(texture, color);
    }
    #endregion
}
