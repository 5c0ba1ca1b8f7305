/*
 * Base for effects that EffectAttachment initializes, starts and stops, in that order.
 */
using UnityEngine;

public abstract class ISimpleEffect : MonoBehaviour
{
    public abstract void Init();

    public abstract void StartEffect();

    public abstract void StopEffect();
}
