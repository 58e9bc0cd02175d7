/*
 * Each frame this casts a ray up to 10 units from the camera against the layer mask and looks for
 * a hit with a usable ICursorInteractable within the shared interaction distance. It reports that
 * through IsSelecting, and pressing Use calls OnUse on it. Awake registers it with the
 * CursorManager asset, which is how CursorGraphics reads the result.
 */
using Rewired;
using UnityEngine;

namespace FirstPersonCharacterController
{
    public class CursorController : MonoBehaviour
    {
        [SerializeField] private CursorManager cursorManager;
        [SerializeField] private Transform cameraTransform;
        [SerializeField] private LayerMask layerMask;

        public bool IsSelecting { get; private set; }
        public ICursorInteractable CursorInteractable { get; private set; }
        
        private Player playerInput;
        private RaycastHit[] raycastHits = new RaycastHit[10];

        private void Awake()
        {
            cursorManager.RegisterCameraCursorController(this);
        }

        private void Start()
        {
            playerInput = ReInput.players.GetPlayer(RewiredConsts.Player.Player0);
        }

        private void Update()
        {
            IsSelecting = false;
            CursorInteractable = null;
            
            // RaycastNonAlloc fills at most the 10 preallocated slots, in no set order, so the
            // first match in the array wins, not the nearest.
            int hitCount = Physics.RaycastNonAlloc(cameraTransform.position, cameraTransform.forward, raycastHits, 10, layerMask);

            for (int i = 0; i < hitCount; i++)
            {
                CursorInteractable = raycastHits[i].collider.GetComponent<ICursorInteractable>();

                if (CursorInteractable != null && CursorInteractable.CanUse())
                {
                    // Height is ignored: an offset of (1, 2, 0.5) becomes (1, 0, 0.5), magnitude
                    // about 1.12, which is inside the default 1.5.
                    Vector3 pos = raycastHits[i].collider.ClosestPoint(cameraTransform.position) - cameraTransform.position;
                    pos.y = 0;
                    
                    if(pos.magnitude < cursorManager.interactionDistance)
                    {
                        IsSelecting = true;
                        if(playerInput.GetButtonDown(RewiredConsts.Action.Use))
                        {
                            CursorInteractable.OnUse();
                            break;
                        }
                        break;
                    }
                }
            }
        }
    }
}
