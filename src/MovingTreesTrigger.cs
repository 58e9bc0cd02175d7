/*
 * Blocks every MovingTree found at Awake while a CharacterController stands inside this trigger,
 * and unblocks them all when it leaves.
 */
using UnityEngine;

public class MovingTreesTrigger : MonoBehaviour
{
    private MovingTree[] movingTrees;
    
    private void Awake()
    {
        // Only trees that exist and are active at Awake are collected; any added later are not
        // moved.
        movingTrees = FindObjectsOfType<MovingTree>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CharacterController>() == null)
        {
            return;
        }
        
        for (int i = 0; i < movingTrees.Length; i++)
        {
            movingTrees[i].Block();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<CharacterController>() == null)
        {
            return;
        }
        
        for (int i = 0; i < movingTrees.Length; i++)
        {
            movingTrees[i].UnBlock();
        }
    }
}
