using UnityEngine;

public class PlayerReset : MonoBehaviour
{
    [SerializeField] private Transform resetPosition;
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CharacterController>() == null)
        {
            return;
        }

        // The player is placed 2 units above the reset point so they do not spawn inside the
        // floor. The controller is off for the move, or its next Move would put the player back.
        other.GetComponent<CharacterController>().enabled = false;
        other.GetComponent<CharacterController>().transform.position = resetPosition.position + new Vector3(0, 2, 0);
        other.GetComponent<CharacterController>().enabled = true;
    }
}
