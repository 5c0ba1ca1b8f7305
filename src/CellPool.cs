/*
 * Keeps stacks of inactive letter cells and answer boxes, one stack per block type. Fetch pops a
 * stacked component and reactivates it, or instantiates the prefab at the type's enum index when
 * none is free. Back deactivates a component, moves it under this object and pushes it for the
 * next fetch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses letter cells and answer boxes: one pool per block type, filled from its prefab.
/// </summary>
public class CellPool : MonoBehaviour
{
    // The prefabs by CharBlockType (Square, Honeycomb).
    [SerializeField]
    private CharButton[] m_CharButtonPrefabs = new CharButton[0];
    [SerializeField]
    private AnswerBox[] m_AnswerBoxPrefabs = new AnswerBox[0];

    /// <summary>
    /// Empty until the first Back of a type, so the first fetches of each type always instantiate.
    /// </summary>
    private Dictionary<CharBlockType, Stack<CharButton>> charButtons = new Dictionary<CharBlockType, Stack<CharButton>>();
    private Dictionary<CharBlockType, Stack<AnswerBox>> answerBoxes = new Dictionary<CharBlockType, Stack<AnswerBox>>();

    private static T Fetch<T>(Dictionary<CharBlockType, Stack<T>> pool, T[] prefabs, CharBlockType type) where T : Component
    {
        Stack<T> free;
        if (pool.TryGetValue(type, out free) && free.Count > 0)
        {
            T cell = free.Pop();
            cell.gameObject.SetActive(true);
            return cell;
        }
        // The prefab arrays must follow enum order, with Square at 0 and Honeycomb at 1.
        return Instantiate(prefabs[(int)type]);
    }

    private void Back<T>(Dictionary<CharBlockType, Stack<T>> pool, T cell, CharBlockType type) where T : Component
    {
        if (!pool.ContainsKey(type))
        {
            pool[type] = new Stack<T>();
        }
        cell.gameObject.SetActive(false);
        // worldPositionStays false keeps the cell's local position, rotation and scale values, not
        // its world position.
        cell.transform.SetParent(transform, false);
        pool[type].Push(cell);
    }

    public CharButton FetchCharButton(CharBlockType type)
    {
        return Fetch(charButtons, m_CharButtonPrefabs, type);
    }

    /// <summary>
    /// The stack is picked by the type argument, not by the cell, so pass the type the cell was
    /// fetched with.
    /// </summary>
    public void BackCharButton(CharButton button, CharBlockType type)
    {
        Back(charButtons, button, type);
    }

    public AnswerBox FetchAnswerBox(CharBlockType type)
    {
        return Fetch(answerBoxes, m_AnswerBoxPrefabs, type);
    }

    public void BackAnswerBox(AnswerBox box, CharBlockType type)
    {
        Back(answerBoxes, box, type);
    }
}
