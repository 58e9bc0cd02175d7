/*
 * Keeps a bridge at one of three sizes and eases its uniform scale toward that size each frame.
 * The player's held tool decides the change on use: the scale-up tool makes it Big and teleports
 * the player, and any other use makes it Small.
 */
using System;
using FirstPersonCharacterController;
using UnityEngine;

public class Bridge : MonoBehaviour, ICursorInteractable
{
    [SerializeField] private Transform bridge;
    [SerializeField] private Transform teleportTarget;

    private PlayerEquipment playerEquipment;

    private float targetScale = 1f;

    /// <summary>
    /// Starts as Normal, the enum's default value, matching the initial target scale of 1.
    /// </summary>
    private State state;
    
    public enum State
    {
        Normal,
        Small,
        Big,
    }

    private void Awake()
    {
        playerEquipment = FindObjectOfType<PlayerEquipment>();
    }

    private void Update()
    {
        // Only the x component is read, so the scale stays uniform; at 60 fps a move from 1 to 3
        // gives 1.4, then 1.72, and so on.
        bridge.localScale = Vector3.one * Mathf.Lerp(bridge.localScale.x, targetScale, 0.2f * Time.deltaTime * 60f);
    }

    public void UpdateState(State newState)
    {
        // Repeating the current state changes nothing, so the early return keeps a duplicate call
        // from doing any work.
        if (newState == state)
        {
            return;
        }

        state = newState;

        switch (state)
        {
            case State.Normal:
                targetScale = 1f;
                break;
            case State.Small:
                targetScale = 0.2f;
                break;
            case State.Big:
                targetScale = 3f;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public bool CanUse()
    {
        // && binds tighter than ||, so this is true when growing a bridge that is not Big or when
        // shrinking one that is not Small.
        return state != State.Big && playerEquipment.CurrentEquipment is ScaleUpTool 
                                  || state != State.Small && playerEquipment.CurrentEquipment is ScaleDownTool;
    }

    public void OnUse()
    {
        if (playerEquipment.CurrentEquipment is ScaleUpTool) 
        {
            UpdateState(State.Big);
            // Growing the bridge also moves the player straight to the teleport target, with the
            // controller off for the move so that its next Move does not put the player back.
            CharacterController characterController = FindObjectOfType<FirstPersonCharacterMovement>().GetComponent<CharacterController>();
            characterController.enabled = false;
            characterController.transform.position = teleportTarget.position;
            characterController.enabled = true;
        }
        else
        {
            // Any equipment that is not the scale-up tool lands here, not only the scale-down
            // tool.
            UpdateState(State.Small);
        }
    }
}
