/*
 * Base title animation whose methods do nothing unless a subclass overrides them.
 */
using UnityEngine;

public class ITitleAnim : MonoBehaviour
{
    public virtual void Play(string animName)
    {
    }

    public virtual void AnimWithSize()
    {
    }
}
