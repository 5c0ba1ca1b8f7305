/*
 * Base class for all views. After a view is instantiated, the manager calls Init once. Each time
 * the view is opened, it calls OnLoad and runs the Enter coroutine, and closing it runs Exit,
 * which ends in OnUnload. Enter and Exit play named clips on every IAY_AnimClip below the view and
 * then wait m_EffectTime, unless the effect is AY_EffectType.None. Attachments are reached by
 * reflection through a method name. SetDisable and SetEnable switch raycast blocking on a
 * CanvasGroup that is added on first use.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace SYVORIX.UIFrame
{
    /// <summary>
    /// The base of every view: a MonoBehaviour on the root of its prefab Resources/UI/<viewName>.
    /// The view manager drives its life: OnInit (once), OnLoad, enter, exit, OnUnload.
    /// </summary>
    public class AY_View : MonoBehaviour
    {
        /// <summary>
        /// Direction values that GetEffectParam stores under the "direction" key; PlayAnims reads
        /// only the "enter" and "exit" keys.
        /// </summary>
        public const string SCREEN_FORWARD = "forward";
        public const string SCREEN_BACK = "back";
        public const string DIALOG_CLOSE = "dialog_close";

        /// <summary>
        /// Clip names sent to every clip when entering; an effect Hashtable can replace the "enter"
        /// entry or add to this list.
        /// </summary>
        [SerializeField]
        protected string[] m_EnterAnims = new string[] { "enter" };
        [SerializeField]
        protected string[] m_ExitAnims = new string[] { "exit" };
        /// <summary>
        /// Seconds that Enter and Exit wait after starting the clips, whatever the clips' own
        /// length; an AY_EffectType.None effect skips the wait.
        /// </summary>
        [SerializeField]
        protected float m_EffectTime = 0.3f;

        public string viewName { get; set; }
        public AY_ViewManager viewManager { get; set; }
        /// <summary>
        /// Set by the manager's Close so a second close is ignored, and cleared when the view is
        /// opened again.
        /// </summary>
        internal bool exiting;
        /// <summary>
        /// The running Enter coroutine, kept so Close can stop it partway.
        /// </summary>
        internal Coroutine entering;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void OnInit()
        {
            // Each button named BtnXxx calls OnBtnXxxClick on the view.
            foreach (Button btn in GetComponentsInChildren<Button>(true))
            {
                // Buttons whose names lack the "Btn" prefix get no listener. For example,
                // "BtnContinue" calls "OnBtnContinueClick", which SendMessage finds by name at
                // click time, even if that method is private.
                if (btn.name.StartsWith("Btn"))
                {
                    string handler = "On" + btn.name + "Click";
                    btn.onClick.AddListener(() => SendMessage(handler));
                }
            }
        }

        public virtual void OnLoad(object args)
        {
        }

        public virtual void OnUnload()
        {
        }

        public virtual void OnEnterBegin()
        {
        }

        public virtual void OnEnterEnd()
        {
        }

        public void SetDisable()
        {
            Group().blocksRaycasts = false;
        }

        /// <summary>
        /// CancelInvoke makes a later call restart the timer. For example, SetDisable(2) followed a
        /// second later by SetDisable(5) enables the view at 6 seconds, not at 2.
        /// </summary>
        public void SetDisable(float seconds)
        {
            SetDisable();
            CancelInvoke("SetEnable");
            Invoke("SetEnable", seconds);
        }

        public void SetEnable()
        {
            Group().blocksRaycasts = true;
        }

        private CanvasGroup Group()
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            // The CanvasGroup is created on first use, so a view needs none in its prefab.
            return group != null ? group : gameObject.AddComponent<CanvasGroup>();
        }

        public void WaitForSecondsDo(float seconds, Action func)
        {
            StartCoroutine(WaitDo(new WaitForSeconds(seconds), 1, func));
        }

        public void WaitForFramesDo(int frames, Action func)
        {
            StartCoroutine(WaitDo(null, frames, func));
        }

        /// <summary>
        /// A null wait yields one frame per pass. So WaitForFramesDo(3, f) runs f after the third
        /// frame, and with 0 frames f runs inside StartCoroutine itself.
        /// </summary>
        private IEnumerator WaitDo(object wait, int times, Action func)
        {
            for (int i = 0; i < times; i++)
            {
                yield return wait;
            }
            func();
        }

        /// <summary>
        /// The effect of going from one screen to another: the anim names the two views play.
        /// </summary>
        public Hashtable GetEffectParam(string toView, string fromView, string direction)
        {
            Hashtable param = new Hashtable();
            param["direction"] = direction;
            // Example: for toView "PlayGroundScreen" and any other fromView, the result is exit
            // "exitToPlay" and enter "enter". PlayAnims ignores the second because it equals its
            // key.
            param["exit"] = toView == "PlayGroundScreen" ? "exitToPlay" : "exit";
            param["enter"] = fromView == "PlayGroundScreen" ? "enterFromPlay" : "enter";
            return param;
        }

        internal void Init()
        {
            OnInit();
            CallAttachments("OnViewInit");
        }

        internal IEnumerator Enter(object effect)
        {
            OnEnterBegin();
            // Any effect other than None plays the clips and waits, including null and a
            // Hashtable.
            if (!(effect is AY_EffectType && (AY_EffectType)effect == AY_EffectType.None))
            {
                // A frame first, so that the clips have run their Start.
                yield return null;
                PlayAnims(effect, "enter", m_EnterAnims);
                yield return new WaitForSeconds(m_EffectTime);
            }
            // Not reached if Close stops the coroutine first, so neither OnEnterEnd nor the
            // attachments' OnViewEnterEnd fire for a view closed mid-entry.
            OnEnterEnd();
            CallAttachments("OnViewEnterEnd");
        }

        internal IEnumerator Exit(object effect)
        {
            CallAttachments("OnViewExitBegin");
            if (!(effect is AY_EffectType && (AY_EffectType)effect == AY_EffectType.None))
            {
                PlayAnims(effect, "exit", m_ExitAnims);
                yield return new WaitForSeconds(m_EffectTime);
            }
            // Runs whether the manager then caches or destroys the view.
            OnUnload();
        }

        private void PlayAnims(object effect, string key, string[] names)
        {
            Hashtable param = effect as Hashtable;
            // A missing value, a non-string value or a value equal to the key leaves the view's
            // list unchanged.
            if (param != null && param[key] is string && (string)param[key] != key)
            {
                // The effect's clip takes the place of the view's clip of that key, or joins the list.
                string effectClip = (string)param[key];
                // Example: {"enter"} with param enter "enterFromPlay" becomes {"enterFromPlay"},
                // while {"fade"} becomes {"fade","enterFromPlay"}.
                names = names.Contains(key) ? names.Select(n => n == key ? effectClip : n).ToArray() : names.Concat(new string[] { effectClip }).ToArray();
            }
            // Every clip gets every name, in list order, including clips on inactive children.
            foreach (IAY_AnimClip clip in GetComponentsInChildren<IAY_AnimClip>(true))
            {
                foreach (string name in names)
                {
                    clip.Play(name);
                }
            }
        }

        private void CallAttachments(string message)
        {
            foreach (IAY_ViewAttachment attachment in GetComponentsInChildren<IAY_ViewAttachment>(true))
            {
                // Public and non-public instance methods both match; invoking with null arguments
                // suits only a parameterless method.
                MethodInfo method = attachment.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(attachment, null);
                }
            }
        }

        /// <summary>
        /// Reached by the manager's SendMessage when Escape is pressed and this view is on top.
        /// </summary>
        protected virtual void OnAndroidBackClick()
        {
        }
    }
}
