// Part of the stand-in for the Unity engine: delivers the host's pointer events as the EventSystem does.
using System;

namespace UnityEngine.EventSystems
{
    internal static class PointerDispatch
    {
        // The object that took the last press (its down handler, else its click handler).
        internal static GameObject press;

        // Nothing reaches an inactive or destroyed object, or one under a CanvasGroup that blocks raycasts.
        private static bool Reachable(GameObject go) => go != null && go.live && go.activeInHierarchy && CanvasGroup.AllowUp(go, true);

        private static bool Handles<T>(Component c) => c is T && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);

        // The first object from go up its parents with an active handler of T.
        private static GameObject HandlerOf<T>(GameObject go)
        {
            Transform t = go?.rectTransform;
            while (t != null && !t.owner.components.Exists(Handles<T>))
            {
                t = t.parentT;
            }
            return t?.owner;
        }

        // Calls every active handler of T on that object; exceptions are logged, as Unity does.
        private static void Execute<T>(GameObject go, GameObject over, Action<T, PointerEventData> call)
        {
            if (go == null)
            {
                return;
            }
            if (EventSystem.current == null)
            {
                // Unity delivers no pointer events without an EventSystem; here one is made on
                // demand.
                new GameObject("EventSystem").AddComponent<EventSystem>();
            }
            // A fresh PointerEventData per event, so values set by a handler never reach later
            // events.
            PointerEventData data = new PointerEventData(EventSystem.current) { pointerEnter = over, pointerPress = press };
            foreach (Component c in go.components.FindAll(Handles<T>))
            {
                try
                {
                    call((T)(object)c, data);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }

        internal static void Down(GameObject go)
        {
            press = Reachable(go) ? HandlerOf<IPointerDownHandler>(go) ?? HandlerOf<IPointerClickHandler>(go) : null;
            Execute<IPointerDownHandler>(press, go, (h, d) => h.OnPointerDown(d));
        }

        internal static void Enter(GameObject go) => Execute<IPointerEnterHandler>(Reachable(go) ? HandlerOf<IPointerEnterHandler>(go) : null, go, (h, d) => h.OnPointerEnter(d));

        internal static void Exit(GameObject go) => Execute<IPointerExitHandler>(Reachable(go) ? HandlerOf<IPointerExitHandler>(go) : null, go, (h, d) => h.OnPointerExit(d));

        // Up goes to the pressed object; a click too when released over that same click handler.
        internal static void Up(GameObject go)
        {
            Execute<IPointerUpHandler>(press, go, (h, d) => h.OnPointerUp(d));
            if (press != null && Reachable(go) && HandlerOf<IPointerClickHandler>(go) == press)
            {
                Execute<IPointerClickHandler>(press, go, (h, d) => h.OnPointerClick(d));
            }
            press = null;
        }
    }
}
