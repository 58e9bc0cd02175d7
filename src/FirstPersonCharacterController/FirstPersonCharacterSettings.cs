/*
 * This asset holds the tuning values shared by the movement and look scripts: sensitivity, speed,
 * gravity, jump height, camera bob, and the landing-dip curve.
 */
using UnityEngine;

namespace FirstPersonCharacterController
{
    [CreateAssetMenu(menuName = "Data/First Person Character Controller/First Person Character Settings")]
    public class FirstPersonCharacterSettings : ScriptableObject
    {
        [Header("Movement")]
        public float mouseSensitivityX = 1;
        public float mouseSensitivityY = 1;
        public float moveSpeed = 1;

        [Header("Jump and gravity")]
        public float gravity = -9.81f;

        public float jumpHeight = 1f;

        [Header("Camera movement")]
        public float strafeRotation = 1;
        public float cameraBobbingAmplitude = 0.08f;
        public float cameraBobbingFrequency = 2f;
        
        public AnimationCurve fallMovement;
    }
}
