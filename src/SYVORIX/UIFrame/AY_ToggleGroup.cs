/*
 * Collects the AY_Toggle children once, inactive ones included, and subscribes to each. A click
 * then makes that toggle the only one on and reports its index through onValueChanged. Toggles
 * added after the first collection are not seen. The two setters only set isOn and raise no event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SYVORIX.UIFrame
{
    /// <summary>
    /// The AY_Toggles below it: a click selects one and reports its index.
    /// </summary>
    public class AY_ToggleGroup : MonoBehaviour
    {
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        private AY_Toggle[] toggles;

        void Awake()
        {
            Toggles();
        }

        private AY_Toggle[] Toggles()
        {
            if (toggles == null)
            {
                toggles = GetComponentsInChildren<AY_Toggle>(true);
                for (int i = 0; i < toggles.Length; i++)
                {
                    // A for loop shares one variable across iterations, so the copy gives each
                    // listener its own index instead of the final value of i.
                    int index = i;
                    toggles[i].onClick.AddListener((string toggleName) =>
                    {
                        SelectedIndexSingle = index;
                        onValueChanged.Invoke(index);
                    });
                }
            }
            return toggles;
        }

        /// <summary>
        /// Turns on that toggle only.
        /// </summary>
        public int SelectedIndexSingle
        {
            set
            {
                AY_Toggle[] all = Toggles();
                for (int i = 0; i < all.Length; i++)
                {
                    all[i].isOn = i == value;
                }
            }
        }

        /// <summary>
        /// Turns on the toggles below the index.
        /// </summary>
        public int SelectedIndex
        {
            set
            {
                AY_Toggle[] all = Toggles();
                for (int i = 0; i < all.Length; i++)
                {
                    // For example, 2 on four toggles turns on the first two, and 0 turns all of
                    // them off.
                    all[i].isOn = i < value;
                }
            }
        }
    }
}
