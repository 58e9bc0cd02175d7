/*
 * This shared asset holds the cursor tuning values and the CursorController that last registered
 * in its Awake. Scene objects referencing the asset reach that controller through it.
 */
using UnityEngine;

namespace FirstPersonCharacterController
{
    [CreateAssetMenu(menuName = "Data/First Person Character Controller/Cursor Manager")]
    public class CursorManager : ScriptableObject
    {
        public CursorController CursorController { get; private set; }
        
        public Color selectionColor;
        public float selectionScale = 1.5f;
        public float interactionDistance = 1.5f;

        public void RegisterCameraCursorController(CursorController cursorController)
        {
            CursorController = cursorController;
        }
    }
}
