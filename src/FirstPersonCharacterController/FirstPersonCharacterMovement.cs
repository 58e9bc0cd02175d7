/*
 * This moves the player through a CharacterController each frame from input. It handles gravity
 * and ceiling-limited jumps, sprint and crouch speed multipliers, and crouch height smoothing.
 * Ground and ceiling sphere checks gate jumping, crouching and vertical velocity. On landing it
 * raises Fall with the drop height measured from the highest airborne point.
 * FirstPersonCharacterLook reads the exposed multipliers and crouch flag for camera effects.
 */
using System;
using System.Linq;
using Rewired;
using UnityEngine;

namespace FirstPersonCharacterController
{
    public class FirstPersonCharacterMovement : MonoBehaviour
    {
        [SerializeField] private CharacterController characterController;
        [SerializeField] private FirstPersonCharacterSettings characterSettings;
        [SerializeField] private Transform groundCheck;
        [SerializeField] private Transform ceilingCheck;
        [SerializeField] private LayerMask groundMask;

        public float SpeedMultiplier => speedMultiplier;
        public float TargetSpeedMultiplier => targetSpeedMultiplier;
        public bool IsCrouching => isCrouching;
        
        public event Action<float> Fall;

        private Player playerInput;

        /// <summary>
        /// Only y is used; horizontal motion goes through a separate Move call.
        /// </summary>
        private Vector3 velocity;
        
        private bool isGrounded = true;
        private bool wasGrounded = true;
        
        private bool isCrouching = false;
        private bool isTouchingCeiling = false;
        
        private RaycastHit[] raycastHits = new RaycastHit[5];

        private float originalHeight;

        private float speedMultiplier = 1;
        private float targetHeight;
        private float targetSpeedMultiplier;

        /// <summary>
        /// This tracks the highest position since leaving the ground, for the Fall height.
        /// </summary>
        private Vector3 fallPosition;
        
        private PlayerEquipment playerEquipment;

        private void Awake()
        {
            playerEquipment = FindObjectOfType<PlayerEquipment>();
            originalHeight = targetHeight = characterController.height;
        }

        private void Start()
        {
            playerInput = ReInput.players.GetPlayer(RewiredConsts.Player.Player0);
        }

        private void Update()
        {
            // This keeps the ceiling probe at the top of the current, possibly crouched, height.
            ceilingCheck.localPosition = new Vector3(0, characterController.height, 0);

            isGrounded = Physics.CheckSphere(groundCheck.position, 0.1f, groundMask);
            isTouchingCeiling = Physics.CheckSphere(ceilingCheck.position, 0.2f, groundMask);
            
            isCrouching = isGrounded && playerInput.GetButton(RewiredConsts.Action.Crouch);
            targetSpeedMultiplier = 1;

            if (isGrounded && velocity.y < 0)
            {
                // A small fixed downward speed keeps the controller pressed onto the ground
                // instead of building up gravity while standing.
                velocity.y = -2f;
            }

            // Hitting a ceiling cancels upward speed, so the jump stops there.
            if (isTouchingCeiling && velocity.y > 0)
            {
                velocity.y = 0f;
            }

            float x = playerInput.GetAxis(RewiredConsts.Action.MoveX);
            float z = playerInput.GetAxis(RewiredConsts.Action.MoveZ);

            Vector3 move = transform.right * x + transform.forward * z;

            if (playerInput.GetButton(RewiredConsts.Action.Sprint))
            {
                targetSpeedMultiplier *= 1.5f;
            }

            // Combined targets: sprint 1.5, crouch 0.5, both 0.75.
            targetHeight = isCrouching ? 1 : originalHeight;

            if (isCrouching)
            {
                targetSpeedMultiplier *= 0.5f;
            }

            characterController.height = Mathf.Lerp(characterController.height, targetHeight, 12 * Time.deltaTime);
            // Centering at half height keeps the feet at the transform origin while the height
            // changes.
            characterController.center = new Vector3(0, characterController.height * 0.5f, 0);

            if (isGrounded && !isCrouching && !playerEquipment.HasEquipment)
            {
                if (playerInput.GetButtonDown(RewiredConsts.Action.Jump))
                {
                    float jumpHeight = characterSettings.jumpHeight;
                    
                    int hitCount = Physics.RaycastNonAlloc(ceilingCheck.position, ceilingCheck.up, raycastHits, characterSettings.jumpHeight, groundMask);
                    if (hitCount > 0)
                    {
                        // Limits the jump to the gap above the head when a ceiling lies within
                        // jump range; hits come in no set order, so the lowest one is taken.
                        jumpHeight = raycastHits.Take(hitCount).Min(hit => hit.point.y) - ceilingCheck.position.y;
                    }
                    
                    // This is v = √(2·|g|·h): with h = 1 and g = -9.81, v ≈ 4.43.
                    velocity.y = Mathf.Sqrt(jumpHeight * -2f * characterSettings.gravity);
                }

            }
            
            velocity.y += characterSettings.gravity * Time.deltaTime;

            characterController.Move(velocity * Time.deltaTime);

            speedMultiplier = Mathf.Lerp(speedMultiplier, targetSpeedMultiplier, 12 * Time.deltaTime);
            
            // Scaling by deltaTime × 60 makes moveSpeed a per-frame distance at 60 fps.
            characterController.Move(move * (characterSettings.moveSpeed * speedMultiplier * Time.deltaTime * 60));

            if (!wasGrounded && isGrounded)
            {
                // Drop height is the highest point minus the landing height: apex 5, landing 2,
                // Fall(3).
                Fall?.Invoke(fallPosition.y - transform.position.y);
            }

            // While airborne, the marker only rises; on the ground it follows the player.
            if ((!isGrounded && transform.position.y > fallPosition.y) || isGrounded)
            {
                fallPosition = transform.position;
            }
            
            wasGrounded = isGrounded;
        }
    }
}
