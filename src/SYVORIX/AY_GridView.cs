/*
 * Builds one child object per GridItem from an item prefab and routes clicks on those children
 * back through the grid's onItemClick event. SetItems rebuilds everything: it removes the old
 * children, numbers each item by its position and hands it to the child's AY_GridItemViewBase.
 * That view keeps the item and a reference to the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SYVORIX
{
    /// <summary>
    /// Shows a list of GridItems, one item prefab each, and reports a click on an item.
    /// </summary>
    public class AY_GridView : MonoBehaviour
    {
        public class GridItem
        {
            public int itemIndex;
            public bool interactable = true;
            public string caption = string.Empty;
            public string desc = string.Empty;
            public Sprite icon;
            public object args;
        }

        public class AY_GridItemViewBase : Selectable, IPointerClickHandler
        {
            internal AY_GridView grid;
            internal GridItem item;

            protected virtual void OnCommitData(GridItem item)
            {
                this.item = item;
            }

            internal void Commit(AY_GridView owner, GridItem data)
            {
                grid = owner;
                OnCommitData(data);
            }

            public void OnPointerClick(PointerEventData eventData)
            {
                // A view that was never committed has no grid and ignores clicks.
                if (IsInteractable() && grid != null)
                {
                    grid.onItemClick.Invoke(item);
                }
            }
        }

        [SerializeField]
        private GameObject m_ItemPrefab;

        public UnityEvent<GridItem> onItemClick = new UnityEvent<GridItem>();

        public void SetItems(List<GridItem> items)
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Transform child = transform.GetChild(i);
                // Detaching first takes the child out of childCount at once, because Destroy only
                // removes the object later in the frame.
                child.SetParent(null);
                Destroy(child.gameObject);
            }
            GameObject prefab = m_ItemPrefab != null ? m_ItemPrefab : AY_UIAssets.GetGridViewItem();
            for (int i = 0; i < items.Count; i++)
            {
                items[i].itemIndex = i;
                GameObject go = (GameObject)Instantiate(prefab, transform, false);
                go.name = "Item" + i;
                // The prefab must carry an AY_GridItemViewBase, or GetComponent gives null and
                // this line throws.
                go.GetComponent<AY_GridItemViewBase>().Commit(this, items[i]);
            }
        }
    }
}
