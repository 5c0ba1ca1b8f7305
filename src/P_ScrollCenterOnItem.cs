using UnityEngine;

/// <summary>
/// Pages that show one at a time: its children, the current one active.
/// </summary>
public class P_ScrollCenterOnItem : MonoBehaviour
{
    private int currIndex;

    void Start()
    {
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

    // Shows the page at index.
    public void DoChange(int index)
    {
        currIndex = Mathf.Clamp(index, 0, GetItemCount() - 1);
        for (int i = 0; i < GetItemCount(); i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == currIndex);
        }
    }
}
