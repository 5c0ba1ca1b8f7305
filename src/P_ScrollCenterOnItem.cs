using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The content of a horizontal scroll view: its children are pages side by side, and the content
/// moves so that the current page stands in the middle. A swipe that ends on another page centres that one.
/// </summary>
public class P_ScrollCenterOnItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private int currIndex;
    private int pressedIndex = -1;

    void Start()
    {
        for (int i = 0; i < GetItemCount(); i++)
        {
            RectTransform page = transform.GetChild(i) as RectTransform;
            page.anchoredPosition = new Vector2(i * page.rect.width, 0);
        }
        DoChange(currIndex);
    }

    public int GetCurrIndex()
    {
        return currIndex;
    }

    public int GetItemCount()
    {
        return transform.childCount;
    }

    // Moves the content so that the page at index is in the middle.
    public void DoChange(int index)
    {
        currIndex = Mathf.Clamp(index, 0, GetItemCount() - 1);
        RectTransform content = transform as RectTransform;
        content.anchoredPosition = new Vector2(-transform.GetChild(currIndex).localPosition.x, content.anchoredPosition.y);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressedIndex = PageIndexOf(eventData.pointerEnter);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        int index = PageIndexOf(eventData.pointerEnter);
        if (index >= 0 && index != pressedIndex)
        {
            DoChange(index);
        }
        pressedIndex = -1;
    }

    // The index of the page that holds go, or -1.
    private int PageIndexOf(GameObject go)
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            for (int i = 0; i < GetItemCount(); i++)
            {
                if (transform.GetChild(i) == t)
                {
                    return i;
                }
            }
        }
        return -1;
    }
}
