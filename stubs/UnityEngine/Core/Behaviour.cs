// Part of the stand-in for the Unity engine: a component that can be enabled and disabled.
using System;

namespace UnityEngine
{
    // A component with an enabled flag; scripts get OnEnable/OnDisable when it flips.
    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        // Script lifecycle: Awake ran, Start ran, OnEnable sent without OnDisable since.
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool enableSent;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                m_Enabled = value;
                Scene.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && owner != null && owner.activeInHierarchy;
    }
}
