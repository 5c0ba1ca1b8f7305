using System;
using UnityEngine;

/// <summary>
/// Scroll view that centres on one item at a time.
/// </summary>
public class P_ScrollCenterOnItem : MonoBehaviour
{
    public int GetCurrIndex()
    {
        throw new NotImplementedException();
    }

    public int GetItemCount()
    {
        throw new NotImplementedException();
    }

    // Scrolls to the item at index.
    public void DoChange(int index)
    {
        throw new NotImplementedException();
    }
}
