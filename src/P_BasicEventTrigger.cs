/*
 * Lets code register parameterless callbacks for pointer click, down, enter, exit and up on a UI
 * object. Each Add overload wraps the method in a P_Aciton adapter; the generic overloads also fix
 * its arguments at registration time. The adapter's plain Action is stored in delegates together
 * with an event type. When a pointer event arrives, Execute runs every stored entry of the
 * matching type in registration order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System;


public class P_BasicEventTrigger : MonoBehaviour,
IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler {
    /// <summary>
    /// One registration: the Action to run and the pointer event type it answers.
    /// </summary>
    public class EventEntrance {
        public Action Callback;
        public P_EventType TypeID;

        public EventEntrance(Action method, P_EventType type) {
            Callback = method;
            TypeID = type;
        }
    }

    [HideInInspector]
    public List<EventEntrance> delegates = new List<EventEntrance>();

    public void OnPointerClick(PointerEventData eventData) {
        Execute(P_EventType.OnClick);
    }

    public void OnPointerDown(PointerEventData eventData) {
        Execute(P_EventType.OnDown);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        Execute(P_EventType.OnEnter);
    }

    public void OnPointerExit(PointerEventData eventData) {
        Execute(P_EventType.OnExit);
    }

    public void OnPointerUp(PointerEventData eventData) {
        Execute(P_EventType.OnUp);
    }

    private void Execute(P_EventType id) {
        // Count is read once before the loop, so an entry added by a callback during this pass
        // does not run until the next event.
        for (int i = 0, imax = delegates.Count; i < imax; ++i) {
            EventEntrance entry = delegates[i];
            if (entry.TypeID == id && entry.Callback != null) {
                entry.Callback();
            }
        }
    }

    public void Add(Action method, P_EventType type)
    {
        P_Aciton action = new P_Aciton(method);
        EventEntrance e = new EventEntrance(action.Method, type);
        delegates.Add(e);
    }

    public void Add<T>(Action<T> method, T paraT, P_EventType type)
    {
        // paraT is captured by value now, so later reassigning the caller's variable does not
        // reach the callback. The contents of a reference-type argument can still change.
        P_Aciton<T> action = new P_Aciton<T>(method, paraT);
        EventEntrance e = new EventEntrance(action.Method, type);
        delegates.Add(e);
    }

    public void Add<T,V>(Action<T,V> method, T paraT, V paraV, P_EventType type)
    {
        P_Aciton<T,V> action = new P_Aciton<T,V>(method, paraT, paraV);
        EventEntrance e = new EventEntrance(action.Method, type);
        delegates.Add(e);
    }
}

public class P_Aciton
{
    public Action Method;

    public P_Aciton(Action method)
    {
        Method = method;
    }
}

/// <summary>
/// Binds one argument to an Action&lt;T&gt; so it can be stored as a parameterless Action; Method
/// points at Adapt.
/// </summary>
public class P_Aciton<T>
{
    public Action Method;
    private Action<T> OrgMethod;
    private T para;

    public P_Aciton(Action<T> method, T para)
    {
        this.OrgMethod = method;
        this.para = para;
        this.Method = new Action(Adapt);
    }

    public void Adapt()
    {
        OrgMethod(para);
    }
}

public class P_Aciton<T, V>
{
    public Action Method;
    private Action<T, V> OrgMethod;
    private T Tpara;
    private V Vpara;

    public P_Aciton(Action<T, V> method, T tpara, V vpara)
    {
        this.OrgMethod = method;
        this.Tpara = tpara;
        this.Vpara = vpara;
        this.Method = new Action(Adapt);
    }

    public void Adapt()
    {
        OrgMethod(Tpara, Vpara);
    }
}
