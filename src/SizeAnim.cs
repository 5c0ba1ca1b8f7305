/*
 * Grows the object's height from 1 to its stored height over 0.6 seconds on "enter", and shrinks
 * it back to 1 over 0.3 seconds on "exit". Start first stores the size and collapses the height to
 * 1.
 */
using UnityEngine;
using SYVORIX.UIFrame;

public class SizeAnim : MonoBehaviour, IAY_AnimClip
{
    private Vector2 origSize = Vector2.one;

    private void Start()
    {
        origSize = (transform as RectTransform).sizeDelta;
        (transform as RectTransform).sizeDelta = new Vector2(origSize.x, 1);
    }

    /// <summary>
    /// Sets the height (y) from the tweened value and keeps the stored width.
    /// </summary>
    private void OnWidthUpdate(float v)
    {
        (transform as RectTransform).sizeDelta = new Vector2(origSize.x, v);
    }

    public void Play(string animName)
    {
        if (animName == "enter")
        {
            AY_Tween.ValueTo(this.gameObject, AY_Tween.Hash("time", 0.6f, "from", 1, "to", origSize.y, "onupdate", "OnWidthUpdate"));
        }
        else if (animName == "exit")
        {
            AY_Tween.ValueTo(this.gameObject, AY_Tween.Hash("time", 0.3f, "from", origSize.y, "to", 1, "onupdate", "OnWidthUpdate"));
        }
    }
}
