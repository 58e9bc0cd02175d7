/*
 * This cursor target is always usable and deactivates its own GameObject when used.
 */
using UnityEngine;

namespace FirstPersonCharacterController
{
    public class PickableObject : MonoBehaviour, ICursorInteractable
    {
        public bool CanUse()
        {
            return true;
        }

        public void OnUse()
        {
            gameObject.SetActive(false);
        }
    }
}
