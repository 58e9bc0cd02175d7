/*
 * Slides a tree between its placed position and a start point. Awake stores the position the tree
 * was placed at as the blocking spot and jumps it to the start point; Block and UnBlock change the
 * target, and Update eases toward it.
 */
using UnityEngine;

public class MovingTree : MonoBehaviour
{
    [SerializeField] private Transform startPosition;

    private Vector3 blockPosition;
    private Vector3 targetPosition;

    private void Awake()
    {
        blockPosition = transform.position;
        // Jumps straight to the start point, so the tree only leaves it when Block is called.
        targetPosition = transform.position = startPosition.position;
    }

    private void Update()
    {
        transform.position = Vector3.Lerp(transform.position, targetPosition, 0.2f * Time.deltaTime * 60f);
    }

    public void Block()
    {
        targetPosition = blockPosition;
    }

    public void UnBlock()
    {
        targetPosition = startPosition.position;
    }

    private void OnDrawGizmos()
    {
        if (startPosition == null) {
            return;
        }
        
        Gizmos.color = Color.red;
        // The line is raised 0.1 units so it stays visible above the ground.
        Gizmos.DrawLine(transform.position, startPosition.position + new Vector3(0, 0.1f, 0));
    }
}
