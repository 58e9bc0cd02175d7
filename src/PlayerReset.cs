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
        // floor.
        other.GetComponent<CharacterController>().transform.position = resetPosition.position + new Vector3(0, 2, 0);
    }
}
