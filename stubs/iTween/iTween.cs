// Replaces the iTween library (no registry serves it): the tweens the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each tween is an iTween component on its target, driven by
/// a Hashtable of keys (time, delay, x, y, position, islocal, alpha, a, from, to, easetype,
/// onupdate, oncomplete, oncompletetarget, oncompleteparams); unknown keys are ignored.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only six ease types exist here, while iTween defines many more, easeOutExpo and spring among
    /// them.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInSine,
        easeOutSine,
        easeInCubic,
        easeInCirc,
        easeOutBack
    }

    private enum Kind { Move, Scale, Value, Color, FadeTo, FadeFrom }

    private Kind kind;
    private Hashtable args;
    private float duration;
    private float delay;
    private float elapsed;
    private bool started;
    private Vector3 from;
    private Vector3 to;
    private Graphic[] graphics;
    private Color[] fromColors;
    private CanvasGroup group;

    public static Hashtable Hash(params object[] keysAndValues)
    {
        Hashtable hash = new Hashtable();
        // An odd trailing argument is silently dropped here, while iTween's Hash logs an error and
        // returns null when given an odd number of arguments.
        for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
        {
            hash[((string)keysAndValues[i]).ToLower()] = keysAndValues[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args); }

    public static void UGUIFadeTo(GameObject target, Hashtable args) { Launch(target, Kind.FadeTo, args); }

    public static void UGUIFadeFrom(GameObject target, Hashtable args) { Launch(target, Kind.FadeFrom, args); }

    public static void Stop(GameObject target, bool includeChildren)
    {
        List<iTween> tweens = new List<iTween>();
        if (includeChildren)
        {
            tweens.AddRange(target.GetComponentsInChildren<iTween>(true));
        }
        else
        {
            target.GetComponents(tweens);
        }
        foreach (iTween tween in tweens)
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // A new tween replaces the one of the same kind on the target.
        List<iTween> tweens = new List<iTween>();
        target.GetComponents(tweens);
        foreach (iTween old in tweens)
        {
            if (old.kind == kind)
            {
                old.enabled = false;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.duration = tween.Get("time", 1f);
        tween.delay = tween.Get("delay", 0f);
    }

    private float Get(string key, float defaultValue)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
    }

    private bool IsLocal()
    {
        return args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    private void Begin()
    {
        switch (kind)
        {
            case Kind.Move:
                from = IsLocal() ? transform.localPosition : transform.position;
                object position = args["position"];
                to = position is Vector2 ? (Vector3)(Vector2)position : (position is Vector3 ? (Vector3)position : from);
                to = new Vector3(Get("x", to.x), Get("y", to.y), Get("z", to.z));
                break;
            case Kind.Scale:
                from = transform.localScale;
                to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
                break;
            case Kind.Value:
                // A missing from or to reads as 0 here, while iTween's ValueTo logs an error and
                // starts no tween unless both are given.
                from = new Vector3(Get("from", 0f), 0, 0);
                to = new Vector3(Get("to", 0f), 0, 0);
                break;
            case Kind.Color:
                List<Graphic> found = new List<Graphic>();
                GetComponents(found);
                graphics = found.ToArray();
                fromColors = new Color[graphics.Length];
                for (int i = 0; i < graphics.Length; i++)
                {
                    fromColors[i] = graphics[i].color;
                }
                break;
            default:
                group = GetComponent<CanvasGroup>();
                if (group == null)
                {
                    group = gameObject.AddComponent<CanvasGroup>();
                }
                from = new Vector3(group.alpha, 0, 0);
                to = new Vector3(Get("alpha", group.alpha), 0, 0);
                if (kind == Kind.FadeFrom)
                {
                    Vector3 swap = from;
                    from = to;
                    to = swap;
                }
                break;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (!started)
        {
            if (elapsed < delay)
            {
                return;
            }
            elapsed -= delay;
            started = true;
            Begin();
        }
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(Ease(t));
        if (t >= 1f)
        {
            Complete();
        }
    }

    private float Ease(float t)
    {
        object ease = args["easetype"];
        if (ease is AnimationCurve)
        {
            return ((AnimationCurve)ease).Evaluate(t);
        }
        // An easetype given as a name string, or left out, runs linear here, while iTween accepts
        // the names and defaults to easeOutExpo.
        switch (ease is EaseType ? (EaseType)ease : EaseType.linear)
        {
            case EaseType.easeInSine:
                return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case EaseType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeInCirc:
                return 1f - Mathf.Sqrt(1f - t * t);
            case EaseType.easeOutBack:
                float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            default:
                return t;
        }
    }

    private void Apply(float e)
    {
        Vector3 v = from + (to - from) * e;
        switch (kind)
        {
            case Kind.Move:
                if (IsLocal())
                {
                    transform.localPosition = v;
                }
                else
                {
                    transform.position = v;
                }
                break;
            case Kind.Scale:
                transform.localScale = v;
                break;
            case Kind.Value:
                if (args.ContainsKey("onupdate"))
                {
                    // onupdatetarget is ignored, so the value always goes to the tweened object,
                    // while iTween sends it to onupdatetarget when that key is set.
                    gameObject.SendMessage((string)args["onupdate"], v.x);
                }
                break;
            case Kind.Color:
                for (int i = 0; i < graphics.Length; i++)
                {
                    Color c = fromColors[i];
                    Color target = new Color(Get("r", c.r), Get("g", c.g), Get("b", c.b), Get("a", Get("alpha", c.a)));
                    graphics[i].color = new Color(c.r + (target.r - c.r) * e, c.g + (target.g - c.g) * e,
                        c.b + (target.b - c.b) * e, c.a + (target.a - c.a) * e);
                }
                break;
            default:
                group.alpha = v.x;
                break;
        }
    }

    private void Complete()
    {
        enabled = false;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject target = args["oncompletetarget"] as GameObject;
            if (target == null)
            {
                target = gameObject;
            }
            if (args.ContainsKey("oncompleteparams"))
            {
                target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
            }
            else
            {
                target.SendMessage((string)args["oncomplete"]);
            }
        }
    }
}
