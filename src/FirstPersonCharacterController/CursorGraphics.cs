/*
 * Each frame this restyles the crosshair and toggles the help prompts. It reads the selection
 * state from the CursorController registered on the shared CursorManager, and the equipment state
 * from a PlayerEquipment found once in Awake.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FirstPersonCharacterController
{
    public class CursorGraphics : MonoBehaviour
    {
        [SerializeField] private CursorManager cursorManager;
        [SerializeField] private Image image;
        [SerializeField] private RectTransform cursorTransform;
        [SerializeField] private GameObject useHelp;
        [SerializeField] private GameObject pickHelp;
        [SerializeField] private GameObject dropHelp;
        [SerializeField] private TextMeshProUGUI jumpHelp;
        
        private Vector3 targetScale = Vector3.one;
        
        private PlayerEquipment playerEquipment;

        private void Awake()
        {
            playerEquipment = FindObjectOfType<PlayerEquipment>();
        }

        private void Update()
        {
            image.color = cursorManager.CursorController.IsSelecting ? cursorManager.selectionColor : Color.white;
            
            targetScale = Vector3.one * (cursorManager.CursorController.IsSelecting ? cursorManager.selectionScale : 1f);

            // A fixed fraction of the remaining gap closes each frame: at 60 fps, 12 × 1/60 = 0.2,
            // so the scale moves 20% of the way toward 1.5 per frame.
            cursorTransform.localScale = Vector3.Lerp(cursorTransform.localScale, targetScale, 12 * Time.deltaTime);
            
            useHelp.SetActive(cursorManager.CursorController.IsSelecting && playerEquipment.HasEquipment);
            // The pick prompt shows only when the hands are empty and the selected target is an
            // EquipObject.
            pickHelp.SetActive(cursorManager.CursorController.IsSelecting && !playerEquipment.HasEquipment && cursorManager.CursorController.CursorInteractable is EquipObject);
            dropHelp.SetActive(playerEquipment.HasEquipment);

            jumpHelp.text = playerEquipment.HasEquipment ? "Cannot jump with items" : "[space] - jump";
        }
    }
}
