/*
 * Keeps four layer transforms under a Canvas, so views in later layers draw above earlier ones.
 * Open either reuses a cached view or loads and initialises a prefab, then pushes dialogs on a
 * stack, calls OnLoad and starts Enter. Close marks the view as exiting, stops its Enter and runs
 * Closing, which plays Exit and then caches or destroys the view. Init must run before any view
 * opens, since it builds the layers. The static helpers act through main, and a small named-event
 * table lets views listen for and dispatch string events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SYVORIX.UIFrame
{
    /// <summary>
    /// Opens views by name from Resources/UI: screens replace the current screen, dialogs stack
    /// above it, one loading hud and one message view lie above them.
    /// </summary>
    public class AY_ViewManager : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake and again by Init. The static helpers use it, so they throw a
        /// NullReferenceException before any manager exists.
        /// </summary>
        public static AY_ViewManager main;

        /// <summary>
        /// Opened by Init with no effect; an empty value opens nothing.
        /// </summary>
        public string startScreen = string.Empty;
        /// <summary>
        /// When true, closed views are destroyed unless explicitCacheScreens names them; when
        /// false, every closed view is cached.
        /// </summary>
        protected bool immediatelyDestroy = true;
        /// <summary>
        /// Comma-separated view names compared exactly, so in "A, B" the second name is " B" and
        /// matches no view.
        /// </summary>
        protected string explicitCacheScreens = string.Empty;

        /// <summary>
        /// The index is the layer number Open takes: 0 screens, 1 dialogs, 2 huds, 3 messages.
        /// </summary>
        private Transform[] layers;
        private AY_View currScreen;
        /// <summary>
        /// Open dialogs in opening order; the last one is on top.
        /// </summary>
        private List<AY_DialogView> dialogs = new List<AY_DialogView>();
        private AY_HudView loadingHud;
        private AY_MessageView message;
        /// <summary>
        /// Inactive closed views, one per name; Open takes a view out of the cache when it reuses
        /// it.
        /// </summary>
        private Dictionary<string, AY_View> cache = new Dictionary<string, AY_View>();
        private Dictionary<string, List<UnityAction>> listeners = new Dictionary<string, List<UnityAction>>();

        void Awake()
        {
            main = this;
        }

        public void Init()
        {
            main = this;
            // Init can run again; the layers are built only once, but the start screen is opened
            // on every call.
            if (layers == null)
            {
                if (GetComponent<Canvas>() == null)
                {
                    gameObject.AddComponent<Canvas>();
                }
                string[] names = { "Screens", "Dialogs", "Huds", "Messages" };
                layers = new Transform[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    GameObject layer = new GameObject(names[i], typeof(RectTransform));
                    layer.transform.SetParent(transform, false);
                    (layer.transform as RectTransform).TransformFullParent();
                    layers[i] = layer.transform;
                }
            }
            if (!string.IsNullOrEmpty(startScreen))
            {
                GotoScreen(startScreen, AY_EffectType.None);
            }
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The loading hud takes Escape before any dialog or screen, and AY_View defines
                // OnAndroidBackClick, so the message always has a receiver.
                AY_View top = loadingHud != null ? loadingHud : GetCurrScreenOrDialog();
                if (top != null)
                {
                    top.SendMessage("OnAndroidBackClick");
                }
            }
        }

        private AY_View Open(string name, int layer, object args, object effect)
        {
            AY_View view;
            TestInsTime.ViewName = name;
            // A cached view is moved to the requested layer and reactivated without calling Init
            // again.
            if (cache.TryGetValue(name, out view))
            {
                cache.Remove(name);
                view.transform.SetParent(layers[layer], false);
                view.gameObject.SetActive(true);
            }
            else
            {
                // The steps' times are shown by TestInsTime.
                TestInsTime.StartAddLoad = Time.realtimeSinceStartup;
                GameObject prefab = Resources.Load<GameObject>("UI/" + name);
                TestInsTime.EndAddLoad = Time.realtimeSinceStartup;
                if (prefab == null)
                {
                    // A missing prefab returns null. For example, GotoScreen then leaves
                    // currScreen null.
                    Debug.LogError("No view prefab UI/" + name);
                    return null;
                }
                TestInsTime.StartAddInstatntiate = Time.realtimeSinceStartup;
                GameObject go = (GameObject)Instantiate(prefab, layers[layer], false);
                TestInsTime.EndAddInstatntiate = Time.realtimeSinceStartup;
                go.name = name;
                view = go.GetComponent<AY_View>();
                view.viewName = name;
                view.viewManager = this;
                TestInsTime.OnInitBegin = Time.realtimeSinceStartup;
                view.Init();
                TestInsTime.OnInitEnd = Time.realtimeSinceStartup;
            }
            // Last sibling draws above the other views in its layer.
            view.transform.SetAsLastSibling();
            // Clears leftovers from the view's last close and any SetDisable still in effect.
            view.exiting = false;
            view.SetEnable();
            AY_DialogView dialog = view as AY_DialogView;
            if (dialog != null)
            {
                // The dialog goes on top of the stack, with closeDetail cleared to 0 for this
                // opening.
                dialog.closeDetail = 0;
                dialogs.Add(dialog);
            }
            // OnLoad gets the args before Enter starts. Enter's steps up to its first yield run
            // inside StartCoroutine, so with None the whole entry ends before Open returns.
            view.OnLoad(args);
            TestInsTime.StartOnEnterBegin = Time.realtimeSinceStartup;
            view.entering = view.StartCoroutine(view.Enter(effect));
            TestInsTime.StartOnEnterExit = Time.realtimeSinceStartup;
            return view;
        }

        private void Close(AY_View view, object effect)
        {
            // A null view or a view already closing is ignored, so closing twice is harmless.
            if (view == null || view.exiting)
            {
                return;
            }
            view.exiting = true;
            if (view.entering != null)
            {
                view.StopCoroutine(view.entering);
            }
            AY_DialogView dialog = view as AY_DialogView;
            if (dialog != null)
            {
                // The dialog leaves the stack at once, so during its exit animation
                // GetCurrScreenOrDialog already returns what lies below it.
                dialogs.Remove(dialog);
                dialog.BeginClose();
            }
            view.StartCoroutine(Closing(view, effect));
        }

        // Started as a coroutine, the steps up to the first wait run at once: an instant exit ends here.
        private IEnumerator Closing(AY_View view, object effect)
        {
            IEnumerator exit = view.Exit(effect);
            // Stepping Exit by hand keeps its waits inside this coroutine, so the caching or
            // destroying below always follows the exit animation.
            while (exit.MoveNext())
            {
                yield return exit.Current;
            }
            AY_DialogView dialog = view as AY_DialogView;
            if (dialog != null)
            {
                dialog.EndClose();
            }
            // Example: with immediatelyDestroy true and explicitCacheScreens
            // "MainScreen,ShopScreen", closing ShopScreen caches it, while closing
            // PlayGroundScreen destroys it.
            if (!immediatelyDestroy || Array.IndexOf(explicitCacheScreens.Split(','), view.viewName) >= 0)
            {
                view.gameObject.SetActive(false);
                cache[view.viewName] = view;
            }
            else
            {
                Destroy(view.gameObject);
            }
        }

        public void GotoScreen(string name, object effect = null, object args = null)
        {
            // The new screen is current before the dialogs close, so their onClose sees it.
            AY_DialogView[] open = dialogs.ToArray();
            // A screen that is closing does not count, so going back to it during its exit opens
            // another copy.
            if (currScreen != null && currScreen.viewName == name && !currScreen.exiting)
            {
                // Already there: only the dialogs above it close.
                for (int i = open.Length - 1; i >= 0; i--)
                {
                    Close(open[i], AY_EffectType.None);
                }
                return;
            }
            AY_View old = currScreen;
            // The new screen opens before the old one closes, so both exist during the transition,
            // and the new one draws above as last sibling.
            currScreen = Open(name, 0, args, effect);
            // Dialogs close from the top down and instantly, whatever effect the screen uses.
            for (int i = open.Length - 1; i >= 0; i--)
            {
                Close(open[i], AY_EffectType.None);
            }
            // Close ignores a null old screen, as on the first call.
            Close(old, effect);
        }

        public void GotoScreenForward(string name)
        {
            // With no current screen the effect is null, which in Enter still plays the view's own
            // clips.
            GotoScreen(name, currScreen != null ? currScreen.GetEffectParam(name, currScreen.viewName, AY_View.SCREEN_FORWARD) : null);
        }

        public void PopupDialog(string name)
        {
            PopupDialogByDef(name);
        }

        public void PopupDialogByDef(string name, object args = null)
        {
            // A dialog of the same name already open is left as it is: it is not reopened and gets
            // no new args.
            if (GetDialog(name) == null)
            {
                Open(name, 1, args, AY_EffectType.Default);
            }
        }

        public void CloseCurrDialog(AY_EffectType effect = AY_EffectType.Default)
        {
            if (dialogs.Count > 0)
            {
                Close(dialogs[dialogs.Count - 1], effect);
            }
        }

        public void CloseCurrDialogByDef()
        {
            CloseCurrDialog(AY_EffectType.Default);
        }

        public void CloseDialog(string viewName, Hashtable effect = null)
        {
            // An unknown name gives null, which Close ignores; a Hashtable effect reaches
            // PlayAnims for the exit clips.
            Close(GetDialog(viewName), effect);
        }

        public AY_DialogView GetDialog(string name)
        {
            // Searches from the top, so the most recently opened dialog of that name is found.
            for (int i = dialogs.Count - 1; i >= 0; i--)
            {
                if (dialogs[i].viewName == name)
                {
                    return dialogs[i];
                }
            }
            return null;
        }

        public AY_View GetCurrScreenOrDialog()
        {
            return dialogs.Count > 0 ? dialogs[dialogs.Count - 1] : currScreen;
        }

        public void SetDisable()
        {
            Group().blocksRaycasts = false;
        }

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
            return group != null ? group : gameObject.AddComponent<CanvasGroup>();
        }

        public void AddListener(string evt, UnityAction handler)
        {
            if (!listeners.ContainsKey(evt))
            {
                listeners[evt] = new List<UnityAction>();
            }
            // Drop the handlers of views that are gone; a reused view adds its handler once.
            listeners[evt].RemoveAll(h => h.Target is UnityEngine.Object && (UnityEngine.Object)h.Target == null);
            // Delegates with the same method and target are equal, so re-adding an object's method
            // keeps one entry.
            if (!listeners[evt].Contains(handler))
            {
                listeners[evt].Add(handler);
            }
        }

        public void Dispatch(string evt)
        {
            List<UnityAction> handlers;
            if (listeners.TryGetValue(evt, out handlers))
            {
                // A copy, because handlers may call AddListener, which can remove entries from the
                // live list.
                foreach (UnityAction handler in handlers.ToArray())
                {
                    // Skip the handlers of views that are gone.
                    UnityEngine.Object owner = handler.Target as UnityEngine.Object;
                    // A static handler has a null Target that is not a UnityEngine.Object, so it
                    // still runs; only handlers of destroyed objects are skipped.
                    if (owner == null && handler.Target is UnityEngine.Object)
                    {
                        continue;
                    }
                    handler();
                }
            }
        }

        /// <summary>
        /// Shows or hides the loading hud; its stop button cancels after cancelTime seconds (0: never).
        /// </summary>
        public static void SetLoadingHud(bool show, float cancelTime = 8f)
        {
            if (show)
            {
                Dictionary<string, object> info = new Dictionary<string, object>();
                info["cancel_time"] = cancelTime;
                info["allow_android_back_directly"] = true;
                // A hud that is still exiting can't be reused, so a new one opens; a live hud only
                // gets OnLoad again, without replaying its entry.
                if (main.loadingHud == null || main.loadingHud.exiting)
                {
                    main.loadingHud = main.Open("LoadingHud", 2, info, AY_EffectType.None) as AY_HudView;
                }
                else
                {
                    main.loadingHud.OnLoad(info);
                }
            }
            else if (main.loadingHud != null)
            {
                main.Close(main.loadingHud, AY_EffectType.None);
                // Cleared at once, so showing the hud again right away opens a fresh one.
                main.loadingHud = null;
            }
        }

        public static void ShowMessage(string title, string msg)
        {
            if (main.message != null)
            {
                // Any message still shown is closed instantly and replaced.
                main.Close(main.message, AY_EffectType.None);
            }
            AY_MessageView view = main.Open("HintMessage", 3, null, AY_EffectType.None) as AY_MessageView;
            main.message = view;
            // A cached message view keeps its old listeners, so they are cleared before the new
            // one is added.
            view.onAnimComplete.RemoveAllListeners();
            view.onAnimComplete.AddListener((string viewName) =>
            {
                main.Close(view, AY_EffectType.None);
                // Clears the field only when no newer message has replaced this one.
                if (main.message == view)
                {
                    main.message = null;
                }
            });
            view.Show(msg, title);
        }
    }
}
