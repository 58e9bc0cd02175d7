/*
 * Starts the fade-out once when a CharacterController enters, then deactivates so it cannot fire
 * again.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CharacterController>() == null)
        {
            return;
        }
        
        FindObjectOfType<Fader>().PlayFadeOut();
        
        gameObject.SetActive(false);
    }
}
