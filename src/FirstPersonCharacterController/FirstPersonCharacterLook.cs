/*
 * This drives the first-person camera each frame: mouse pitch on the head and yaw on the body,
 * strafe roll, and speed-based head bob. It also sets a zoom/sprint field of view, motion blur,
 * and footstep sounds timed to the bob sine. It reads speed, crouch and the Fall event from
 * FirstPersonCharacterMovement, and feel values from FirstPersonCharacterSettings. Bob and landing
 * dip are kept as separate offsets and summed into the camera's local position; DOTween eases them
 * back.
 */
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

namespace FirstPersonCharacterController
{
    public class FirstPersonCharacterLook : MonoBehaviour
    {
        [SerializeField] private FirstPersonCharacterSettings characterSettings;
        
        [SerializeField] private CharacterController characterController;
        [SerializeField] private FirstPersonCharacterMovement characterMovement;
        [Space]
        [SerializeField] private Transform playerBody;
        [SerializeField] private Transform headTransform;
        [SerializeField] private Transform cameraTransform;
        [Space]
        [SerializeField] private Camera playerCamera;
        [SerializeField] private VolumeProfile volumeProfile;
        [Space]
        [SerializeField] private AudioSource stepAudio;
        [SerializeField] private AudioClip[] steps;

        private Player playerInput;

        private float xRotation;
        private MotionBlur motionBlur;
        
        private bool isHeadBobbing;
        private float startHeadBobbingTime;
        
        private float headBobPositionOffset;
        private float headFallPositionOffset;
        private float headBobYRotationOffset;

        /// <summary>
        /// This tween eases the bob offset to zero after stopping; it is killed when walking
        /// resumes so it stops overwriting the fresh sine value.
        /// </summary>
        private DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> headBobEndTween;
        private DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> fallTween;
        /// <summary>
        /// The previous frame's footstep sine; a falling value marks the descending half of a bob
        /// cycle.
        /// </summary>
        private float lastSin = 0;
        private bool audioPlayed1 = false;
        private bool audioPlayed2 = false;

        private void Awake()
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // This fetches the MotionBlur override from the profile; UpdateZoom writes its
            // intensity every frame.
            volumeProfile.TryGet(typeof(MotionBlur), out motionBlur);

            characterMovement.Fall += CharacterMovementOnFall;
        }

        private void Start()
        {
            playerInput = ReInput.players.GetPlayer(RewiredConsts.Player.Player0);
        }

        private void Update()
        {
            UpdateHead();
            UpdateZoom();
            UpdateAudio();
        }

        private void UpdateHead()
        {
            // The head sits 0.2 below the controller's top, so the eye height follows the crouch
            // height lerp.
            headTransform.localPosition = new Vector3(cameraTransform.localPosition.x, characterController.height - 0.2f, cameraTransform.localPosition.z);
            // Multiplying by deltaTime × 60 keeps turn speed per second constant: the factor is 1
            // at 60 fps and 2 per frame at 30 fps.
            float mouseX = playerInput.GetAxis(RewiredConsts.Action.LookHorizontal) * characterSettings.mouseSensitivityX * Time.deltaTime * 60f;
            float mouseY = playerInput.GetAxis(RewiredConsts.Action.LookVertical) * characterSettings.mouseSensitivityY * Time.deltaTime * 60f;

            xRotation += mouseY;

            xRotation = Mathf.Clamp(xRotation, -90f, 90f);

            float strafe = 0;
            float strafeInput = playerInput.GetAxis(RewiredConsts.Action.MoveX);

            if (Mathf.Abs(strafeInput) > 0.1f)
            {
                // Past a 0.1 deadzone, the roll leans against the strafe direction by a fixed
                // angle, regardless of stick magnitude.
                strafe = -characterSettings.strafeRotation * Mathf.Sign(strafeInput);
            }

            Vector3 velocity = characterController.velocity;
            velocity.y = 0;

            if (Mathf.Abs(velocity.magnitude) > 0.1f)
            {
                if (!isHeadBobbing)
                {
                    headBobEndTween.Kill();
                    // Restarting the phase makes the sine begin at 0, so the camera does not jump
                    // when walking starts.
                    startHeadBobbingTime = Time.time;
                }

                isHeadBobbing = true;
                // This floor of 1 keeps the crouch slowdown (0.5) from slowing the bob. Crouching
                // then multiplies by 1.5, so crouch gives 1.5 and sprint gives 1.5.
                float sinMultiplier = Mathf.Max(1, characterMovement.TargetSpeedMultiplier);
                sinMultiplier *= characterMovement.IsCrouching ? 1.5f : 1;
                
                // With frequency 2 and multiplier 1, a cycle lasts 0.5 s. Amplitude 0.08 is scaled
                // by 0.3 while crouching, giving ±0.024.
                headBobPositionOffset = Mathf.Sin((Time.time - startHeadBobbingTime) * sinMultiplier * Mathf.PI * 2 * characterSettings.cameraBobbingFrequency) * characterSettings.cameraBobbingAmplitude * (characterMovement.IsCrouching ? 0.3f : 1);
                
                if (characterMovement.TargetSpeedMultiplier > 1.1f)
                {
                    // Yaw sway applies only while the sprint target (1.5) exceeds 1.1; it runs at
                    // half the bob frequency, swinging ±0.6 degrees.
                    headBobYRotationOffset = Mathf.Sin((Time.time - startHeadBobbingTime) * sinMultiplier * Mathf.PI * 2 * characterSettings.cameraBobbingFrequency / 2) * 0.6f;
                }
                else
                {
                    headBobYRotationOffset = 0;
                }
            }
            else if (isHeadBobbing)
            {
                headBobEndTween = DOTween.To(() => headBobPositionOffset, x => headBobPositionOffset = x, 0, 0.5f);

                isHeadBobbing = false;
            }

            // Pitch tilt is 3 degrees per unit of offset: a 0.08 peak tilts 0.24 degrees.
            float headTiltInDegree = headBobPositionOffset * 3.0f;
            cameraTransform.localPosition = new Vector3(0, headBobPositionOffset + headFallPositionOffset, 0);
            cameraTransform.localEulerAngles = new Vector3(headTiltInDegree, headBobYRotationOffset, 0);
            
            headTransform.localRotation = Quaternion.Euler(xRotation, 0f, headTransform.localEulerAngles.z);
            // Order matters: this reads the pitch just written above, and only eases roll toward
            // the strafe lean at rate 6 × deltaTime.
            headTransform.localRotation = Quaternion.Lerp(headTransform.localRotation, Quaternion.Euler(headTransform.localEulerAngles.x, 0, strafe), 6 * Time.deltaTime);
            
            // Yaw turns the body, so the movement script's transform.forward follows the view.
            playerBody.Rotate(Vector3.up * mouseX);
        }

        private void UpdateZoom()
        {
            // Defaults are reset every frame; zoom takes precedence over the sprint effect.
            float fov = 60;
            float motionBlurValue = 0.5f;

            if (playerInput.GetButton(RewiredConsts.Action.Zoom))
            {
                fov = 40;
                motionBlurValue = 0.5f;
            } 
            else if (characterMovement.SpeedMultiplier > 1)
            {
                if(characterController.velocity.magnitude > 0.1f)
                {
                    // SpeedMultiplier is smoothed, so t rises 0 to 0.5 while sprinting; at 1.5 the
                    // blur is 0.75 and the field of view is 57.5.
                    motionBlurValue = Mathf.Lerp(0.5f, 1f, characterMovement.SpeedMultiplier - 1f);
                    fov = Mathf.Lerp(60, 55, characterMovement.SpeedMultiplier - 1f);    
                }
            }

            motionBlur.intensity.value = Mathf.Lerp(motionBlur.intensity.value, motionBlurValue, 12 * Time.deltaTime);
            playerCamera.fieldOfView = Mathf.Lerp(playerCamera.fieldOfView, fov, 3 * Time.deltaTime);
        }

        private void UpdateAudio()
        {
            Vector3 velocity = characterController.velocity;
            velocity.y = 0;

            if (Mathf.Abs(velocity.magnitude) < 0.1f)
            {
                return;
            }

            float multiplier = Mathf.Max(1, characterMovement.TargetSpeedMultiplier);
            // This is the bob phase without the crouch factor. A step plays once per cycle as the
            // sine passes its peak: audioPlayed1 latches while it falls and resets while it rises.
            // Frequency 2 gives 2 steps per second.
            float sin = Mathf.Sin((Time.time - startHeadBobbingTime) * multiplier * Mathf.PI * 2 * characterSettings.cameraBobbingFrequency);
            
            if (sin < lastSin)
            {
                if (!audioPlayed1)
                {
                    audioPlayed1 = true;
                    // Random.Range with int arguments excludes the upper bound, so any clip index
                    // is valid.
                    stepAudio.clip = steps[Random.Range(0, steps.Length)];
                    stepAudio.Play();
                }
            }
            else
            {
                audioPlayed1 = false;
            }

            lastSin = sin;
        }

        private void CharacterMovementOnFall(float height)
        {
            // Killing with completion first snaps any running dip to its end. The new tween then
            // dips 10% of the fall height over 0.2 s per unit, shaped by the fallMovement curve: a
            // 3-unit fall targets -0.3 over 0.6 s.
            fallTween.Kill(true);
            fallTween = DOTween.To(() => headFallPositionOffset, x => headFallPositionOffset = x, -height * 0.1f, 0.2f * height).SetEase(characterSettings.fallMovement);
        }
    }
}
