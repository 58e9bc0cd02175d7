/*
 * Holds at most one tool in the player's hands. Equip parents a tool to the hands and calls its
 * OnEquip; Drop, triggered by the Drop button each frame, places it on the surface below and calls
 * OnDrop. Tools read CurrentEquipment to know what is held.
 */
using System.Linq;
using Rewired;
using UnityEngine;

public class PlayerEquipment : MonoBehaviour
{
    [SerializeField] private Transform hands;
    [SerializeField] private LayerMask layerMask;
    
    public EquipObject CurrentEquipment { get; private set; }

    public bool HasEquipment => CurrentEquipment != null;

    private Rewired.Player playerInput;

    private RaycastHit[] raycastHits = new RaycastHit[10];
    
    private void Start()
    {
        playerInput = ReInput.players.GetPlayer(RewiredConsts.Player.Player0);
    }

    public void Equip(EquipObject newObject)
    {
        // Equip replaces the current tool without dropping it; EquipObject.OnUse only calls it
        // when the hands are empty.
        if (CurrentEquipment == newObject)
        {
            return;
        }

        CurrentEquipment = newObject;
        
        // Passing false drops the old world pose, so the tool snaps to the hands once its local
        // pose is zeroed.
        CurrentEquipment.transform.SetParent(hands, false);
        CurrentEquipment.transform.localPosition = Vector3.zero;
        CurrentEquipment.transform.localRotation = Quaternion.identity;
        
        CurrentEquipment.OnEquip();
    }

    public void Drop()
    {
        if (CurrentEquipment == null)
        {
            return;
        }

        var yPos = 0f;
        
        // Casts 10 units down from the tool; the buffer keeps at most 10 hits and ignores the
        // rest.
        int hitCount = Physics.RaycastNonAlloc(CurrentEquipment.transform.position, Vector3.down, raycastHits, 10f, layerMask);
        if (hitCount > 0)
        {
            // Hits come in no set order; the highest one is the surface right under the tool.
            yPos = raycastHits.Take(hitCount).Max(hit => hit.point.y);
        }
        
        CurrentEquipment.transform.SetParent(null, true);
        // With no parent, local position is world position; hits at y 1.2 and 0.5 give 1.5, and no
        // hit gives 0.3.
        CurrentEquipment.transform.localPosition = new Vector3(CurrentEquipment.transform.localPosition.x, yPos + 0.3f, CurrentEquipment.transform.localPosition.z);
        CurrentEquipment.transform.localRotation = Quaternion.identity;

        CurrentEquipment.OnDrop();
        
        // Cleared last, because OnDrop and the lines above still read CurrentEquipment.
        CurrentEquipment = null;
    }

    private void Update()
    {
        if (HasEquipment && playerInput.GetButtonDown(RewiredConsts.Action.Drop))
        {
            Drop();
        }
    }
}
