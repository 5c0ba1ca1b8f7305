// Part of the stand-in for the Unity engine: the host API that runs frames and plays the user.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    // What the player program and tests drive: frames, the pointer, the back key, typing,
    // OnGUI buttons, the log, and a reset between runs.
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        internal static TouchScreenKeyboard keyboard;
        internal static List<string> guiDrawing = new List<string>();
        internal static string guiPress;
        internal static bool guiPressed;
        private static double fixedTime;
        private static string resourcesPath;

        // Where Resources.Load reads; default the Resources folder beside the program.
        public static string ResourcesPath
        {
            get => resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set => resourcesPath = value;
        }

        // The size of a root RectTransform's rect.
        public static Vector2 ScreenSize { get; set; } = new Vector2(1080f, 1920f);

        // Where log lines go (default: the console); LogLines keeps them until Reset.
        public static Action<string> Log { get; set; } = Console.WriteLine;
        public static List<string> LogLines { get; } = new List<string>();

        // What the last OnGUI pass drew: "[button] text" and "[label] text".
        public static List<string> GuiLines { get; private set; } = new List<string>();

        // The keyboard TouchScreenKeyboard.Open returned, while it is active.
        public static TouchScreenKeyboard OpenKeyboard => keyboard != null && keyboard.active ? keyboard : null;

        // The live root objects in creation order.
        public static IList<GameObject> Roots => Scene.objects.FindAll(g => g.rectTransform.parentT == null);

        internal static void Write(string line)
        {
            LogLines.Add(line);
            Log?.Invoke(line);
        }

        // Destroys every scene object at once and clears all engine state but the prefab cache.
        public static void Reset()
        {
            Scene.Reset();
            Scheduler.Reset();
            Input.Reset();
            PointerDispatch.press = null;
            PlayerPrefs.loadedFrom = null;
            EventSystem.current = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            keyboard = null;
            guiPress = null;
            GuiLines = new List<string>();
            LogLines.Clear();
            Time.now = fixedTime = 0;
            Time.delta = 0f;
            Time.frame = 0;
        }

        // One frame: Start, FixedUpdate steps, Update, coroutines, Invoke timers, LateUpdate, OnGUI,
        // end-of-frame waits, then deferred destroys.
        public static void Tick(float dt)
        {
            Time.frame++;
            Time.now += dt;
            Time.delta = dt;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Scene.behaviours.FindAll(b => !b.started && Ready(b)))
            {
                mb.started = true;
                if (Reflect.Send(mb, Reflect.Msg.Start) is IEnumerator routine)
                {
                    mb.StartCoroutine(routine);
                }
            }
            for (fixedTime += dt; fixedTime >= 0.02 - 1e-6; fixedTime -= 0.02)
            {
                Time.inFixedUpdate = true;
                Send(Reflect.Msg.FixedUpdate, true);
                Time.inFixedUpdate = false;
            }
            Send(Reflect.Msg.Update, true);
            Scheduler.RunCoroutines();
            Scheduler.RunTimers();
            Send(Reflect.Msg.LateUpdate, true);
            guiDrawing = new List<string>();
            Send(Reflect.Msg.OnGUI, true);
            GuiLines = guiDrawing;
            Scheduler.RunEndOfFrame();
            Scene.FlushDestroys();
        }

        private static bool Ready(MonoBehaviour mb) => !mb.destroyed && mb.isActiveAndEnabled;

        // Sends a message to the active scripts (only started ones when asked), over a snapshot.
        internal static void Send(Reflect.Msg msg, bool startedOnly)
        {
            foreach (MonoBehaviour mb in Scene.behaviours.FindAll(b => Reflect.Has(b, msg)))
            {
                if ((mb.started || !startedOnly) && Ready(mb))
                {
                    Reflect.Send(mb, msg);
                }
            }
        }

        // Ticks at 1/30 s until the seconds have passed (at least one tick).
        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4)); i > 0; i--)
            {
                Tick(FrameTime);
            }
        }

        // Pointer events go out at once; Input sees the press or release during the next Tick.
        public static void PointerDown(GameObject go)
        {
            Input.held = true;
            PointerDispatch.Down(go);
        }

        public static void PointerEnter(GameObject go) => PointerDispatch.Enter(go);
        public static void PointerExit(GameObject go) => PointerDispatch.Exit(go);

        public static void PointerUp(GameObject go)
        {
            Input.held = false;
            Input.pendingUp = true;
            PointerDispatch.Up(go);
        }

        public static void Tap(GameObject go) => Swipe(go);

        // Down on the first, a frame, then exit/enter along the path a frame each, then up on the last and a frame.
        public static void Swipe(params GameObject[] path)
        {
            PointerDown(path[0]);
            Tick(FrameTime);
            for (int i = 1; i < path.Length; i++)
            {
                PointerExit(path[i - 1]);
                PointerEnter(path[i]);
                Tick(FrameTime);
            }
            PointerUp(path[path.Length - 1]);
            Tick(FrameTime);
        }

        // The back key: GetKeyDown(KeyCode.Escape) is true during the frame this runs.
        public static void Back()
        {
            Input.pendingEscape = true;
            Tick(FrameTime);
        }

        // Types into go's InputField (onValueChanged, then onEndEdit), else into the open keyboard; then a frame.
        public static void Type(GameObject go, string text)
        {
            InputField field = go == null ? null : go.GetComponent<InputField>();
            if (field != null)
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            }
            else if (OpenKeyboard != null)
            {
                OpenKeyboard.text = text;
            }
            Tick(FrameTime);
        }

        // The first active live object with that name, depth-first in child order.
        public static GameObject Find(string name, GameObject under = null)
        {
            return (under == null ? Roots : new[] { under }).Select(r => FindIn(r, name)).FirstOrDefault(g => g != null);
        }

        private static GameObject FindIn(GameObject go, string name)
        {
            if (!go.live || !go.activeInHierarchy)
            {
                return null;
            }
            return go.name == name ? go : go.rectTransform.children.Select(c => FindIn(c.owner, name)).FirstOrDefault(g => g != null);
        }

        // Presses the OnGUI button with that text during one frame; true if a button took it.
        public static bool PressGui(string text)
        {
            guiPress = text;
            guiPressed = false;
            Tick(FrameTime);
            guiPress = null;
            return guiPressed;
        }
    }
}
