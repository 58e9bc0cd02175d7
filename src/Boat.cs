/*
 * Moves a boat toward the end point while a CharacterController is inside this trigger, and back
 * toward the start once it leaves.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
    [SerializeField] private Transform boat;
    [SerializeField] private Transform start;
    [SerializeField] private Transform end;
    
    private Vector3 currentTarget;

    private void Awake()
    {
        currentTarget = start.position;
    }

    private void Update()
    {
        // At 60 fps the factor is 0.2, so each frame closes a fifth of the remaining gap; Lerp
        // clamps it at 1, so frames of 1/12 s or longer snap there.
        boat.transform.position = Vector3.Lerp(boat.transform.position, currentTarget, 0.2f * Time.deltaTime * 60f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CharacterController>() == null)
        {
            return;
        }

        currentTarget = end.position;
    }
    
    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<CharacterController>() == null)
        {
            return;
        }

        currentTarget = start.position;
    }
}
