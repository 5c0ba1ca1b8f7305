/*
 * Fades in this object's child bubbles one at a time in random order and sets each drifting around
 * its start point. Init collects the children into bubbles and makes each transparent with a
 * CanvasGroup. StartEffect runs the Effect coroutine, which empties that list as it reveals
 * bubbles, and StopEffect fades every child back out. Init must run before each StartEffect,
 * because a spent list reveals nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleEffect : ISimpleEffect
{
    private int count = 0;

    private List<GameObject> bubbles = null;

    public override void Init()
    {
        bubbles = new List<GameObject>();
        count = transform.childCount;
        for (var i = 0; i < count; ++i)
        {
            var bubble = transform.GetChild(i).gameObject;
            bubbles.Add(bubble);
            var cg = bubble.AddComponent<CanvasGroup>();
            cg.alpha = 0;
        }
    }

    /// <summary>
    /// Skipped when this object is inactive, since Unity cannot start a coroutine on an inactive
    /// object.
    /// </summary>
    private void DoEffect(float dur = 0.3f, float perTime = 0.2f)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(Effect(dur, perTime));
        }
    }

    IEnumerator Effect(float dur, float perTime)
    {
        // Spreads the reveals over dur: with dur 0.3 and three children, one bubble appears every
        // 0.1 seconds.
        var interval = dur / count;
        while (bubbles.Count > 0)
        {
            // The int overload of Random.Range excludes its upper bound, so the index is always
            // valid.
            GameObject go = bubbles[UnityEngine.Random.Range(0, bubbles.Count)];
            LoopRandomMove(go);
            AY_Tween.UGUIFadeTo(go, AY_Tween.Hash("alpha", 1, "time", perTime));
            bubbles.Remove(go);
            yield return new WaitForSeconds(interval);
        }
    }

    private void LoopRandomMove(GameObject a)
    {
        // Moves the bubble by up to 270 units on each axis over 2 seconds, with LoopRandomMove on
        // this object and the same bubble as the completion call, so each finished move chains
        // into a new one.
        AY_Tween.MoveTo(a, AY_Tween.Hash("x", a.transform.localPosition.x + UnityEngine.Random.Range(-270f, 270f), "y",
            a.transform.localPosition.y + UnityEngine.Random.Range(-270f, 270f), "isLocal", true, "time", 2f,
            "easetype", AY_Tween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "LoopRandomMove",
            "oncompleteparams", a));
    }

    public override void StartEffect()
    {
        DoEffect(0.3f, 0.2f);
    }

    public override void StopEffect()
    {
        count = transform.childCount;
        for (var i = 0; i < count; ++i)
        {
            var obj = transform.GetChild(i).gameObject;
            AY_Tween.UGUIFadeTo(obj, AY_Tween.Hash("alpha", 0, "time", 0.1f));
        }
    }
}
