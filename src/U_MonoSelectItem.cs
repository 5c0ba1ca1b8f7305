/*
 * Base for items that own a pointer trigger and can mark themselves selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class U_MonoSelectItem : MonoBehaviour {
    public P_BasicEventTrigger Trigger;

    protected void SelectThis() {
        EventSystem.current.SetSelectedGameObject(gameObject);
    }
}
