/*
 * Declares a UnityEvent whose listeners receive one object argument.
 */
using System; using UnityEngine;
using System.Collections; using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

namespace SYVORIX.UIFrame
{
    public class OnEffectEvent:UnityEvent<object> { }
}
