using UnityEngine;

/// <summary>
/// A position tween component; HintMessage keeps a field of this type and moves with AY_Tween.
/// </summary>
public class TweenPosition : MonoBehaviour
{
}
