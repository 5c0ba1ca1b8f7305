/*
 * Pulses this object's scale or alpha in a loop at a random speed for each object. Start picks
 * m_time and repeats StarAnim every 2 × m_time. Each run tweens away for m_time and back for
 * m_time, so one pulse fills one period; with m_time 0.8 the object pulses every 1.6 seconds.
 */
using UnityEngine;
using System;

public class FlashAnim : MonoBehaviour
{
    public enum BlingMode
    {
        Fade,
        Scale,

    }
    /// <summary>
    /// Fade tweens the alpha of this object and of light to 0.5 and back; any other value scales x
    /// and y to m_flashSize and back to 1.
    /// </summary>
    [SerializeField] private BlingMode blingMode;
    private float m_time;
    /// <summary>
    /// Only used in Fade mode.
    /// </summary>
    [SerializeField] private GameObject light;
    private float m_flashSize = 0.6f;

    void Start()
    {
        m_time = UnityEngine.Random.Range(0.6f, 1.2f);
        InvokeRepeating("StarAnim", 0, 2 * m_time);
    }

    public void StarAnim()
    {
        if (blingMode == BlingMode.Fade)
        {
            FadeAnim();
        }
        else
        {
            ScaleAnim();
        }
    }

    private void ScaleAnim()
    {
        AY_Tween.ScaleTo(gameObject, AY_Tween.Hash("time", m_time, "delay", 0, "islocal", true, "x", m_flashSize, "y", m_flashSize, "easetype", AY_Tween.EaseType.linear));
        GameUtils.WaitForSecondsDo(m_time, () =>
        {
            // Unity's equality reports a destroyed component as null, so the delayed return tween
            // is skipped once this object is gone.
            if (this != null)
                AY_Tween.ScaleTo(gameObject, AY_Tween.Hash("time", m_time, "delay", 0, "islocal", true, "x", 1d, "y", 1d, "easetype", AY_Tween.EaseType.linear));
        });
    }

    private void FadeAnim()
    {
        AY_Tween.UGUIFadeTo(gameObject, AY_Tween.Hash("alpha", 0.5f, "time", m_time, "easetype", AY_Tween.EaseType.easeInCubic));
        AY_Tween.UGUIFadeTo(light, AY_Tween.Hash("alpha", 0.5f, "time", m_time, "easetype", AY_Tween.EaseType.easeInCubic));
        GameUtils.WaitForSecondsDo(m_time, () =>
        {
            if (this != null)
                AY_Tween.UGUIFadeTo(gameObject, AY_Tween.Hash("alpha", 1, "time", m_time, "easetype", AY_Tween.EaseType.easeInCubic));
            if (this != null)
                AY_Tween.UGUIFadeTo(light, AY_Tween.Hash("alpha", 1, "time", m_time, "easetype", AY_Tween.EaseType.easeInCubic));
        });
    }
}
