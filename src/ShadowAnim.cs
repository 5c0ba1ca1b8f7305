/*
 * Animates a shadow image in and out. Start makes it transparent, stores its size and narrows it
 * to 600 wide. "enter" fades it in over 0.3 seconds and, after 0.2 seconds, widens it from 600
 * back to the stored width over 1 second. "exit" narrows it back to 600 and, after 0.1 seconds,
 * fades it out over 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SYVORIX.UIFrame;
using UnityEngine.UI;

public class ShadowAnim : MonoBehaviour, IAY_AnimClip
{
    private Vector2 origSize = Vector2.one;

    private void Start()
    {
        GetComponent<Image>().color = new Color(1, 1, 1, 0);
        origSize = (transform as RectTransform).sizeDelta;
        (transform as RectTransform).sizeDelta = new Vector2(600, origSize.y);
    }

    /// <summary>
    /// Takes the tweened width and keeps the stored height.
    /// </summary>
    private void OnWidthUpdate(float v)
    {
        (transform as RectTransform).sizeDelta = new Vector2(v, origSize.y);
    }

    IEnumerator EnterTween()
    {
        AY_Tween.ColorTo(this.gameObject, AY_Tween.Hash("time", 0.3f, "a", 1));
        yield return new WaitForSeconds(0.2f);
        AY_Tween.ValueTo(this.gameObject, AY_Tween.Hash("time", 1, "from", 600, "to", origSize.x, "easetype", AY_Tween.EaseType.easeOutSine, "onupdate", "OnWidthUpdate"));
    }

    IEnumerator ExitTween()
    {
        AY_Tween.ValueTo(this.gameObject, AY_Tween.Hash("time", 0.3f, "from", origSize.x, "to", 600, "easetype", AY_Tween.EaseType.easeOutSine, "onupdate", "OnWidthUpdate"));
        yield return new WaitForSeconds(0.1f);
        AY_Tween.ColorTo(this.gameObject, AY_Tween.Hash("time", 0.2f, "a", 0));
    }

    public void Play(string animName)
    {
        if (animName == "enter")
        {
            StartCoroutine(EnterTween());
        }
        else if (animName == "exit")
        {
            StartCoroutine(ExitTween());
        }
    }
}
