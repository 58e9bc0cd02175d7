/*
 * Shrinks the linked bridge once, the first time a CharacterController enters, then switches
 * itself off.
 */
using UnityEngine;

public class BridgeTrigger : MonoBehaviour
{
    [SerializeField] private Bridge bridge;

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CharacterController>() == null)
        {
            return;
        }
        
        bridge.UpdateState(Bridge.State.Small);
        
        gameObject.SetActive(false);
    }
}
