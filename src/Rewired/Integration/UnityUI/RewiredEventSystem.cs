/*
 * EventSystem that can process input every frame even when it is not the current one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rewired.Integration.UnityUI {
    [AddComponentMenu("Rewired/Rewired Event System")]
    public class RewiredEventSystem : EventSystem {

        [Tooltip("If enabled, the Event System will be updated every frame even if other Event Systems are enabled. Otherwise, only EventSystem.current will be updated.")]
        [SerializeField]
        private bool _alwaysUpdate = false;

        public bool alwaysUpdate {
            get { return _alwaysUpdate; }
            set { _alwaysUpdate = value; }
        }

        protected override void Update() {
            if (alwaysUpdate) {
                EventSystem current = EventSystem.current;
                // The base Update only runs for the current EventSystem, so this one becomes
                // current for the call.
                if (current != this) EventSystem.current = this;
                try {
                    base.Update();
                } finally {
                    // The finally block restores the previous current system even if the update
                    // throws.
                    if (current != this) EventSystem.current = current;
                }
            } else {
                base.Update();
            }
        }
    }
}
