/*
 * Base class for tools the player can pick up by clicking them and then hold. It finds the
 * player's equipment holder in Awake and each frame mirrors whether it is held into the animator.
 * Picking up goes through OnUse to PlayerEquipment.Equip, which calls OnEquip back; dropping is
 * driven by PlayerEquipment, which calls OnDrop.
 */
using FirstPersonCharacterController;
using UnityEngine;

public abstract class EquipObject : MonoBehaviour, ICursorInteractable
{
    [SerializeField] protected Animator animator;
    [SerializeField] protected AudioSource pickAudio;
    [SerializeField] protected AudioSource dropAudio;

    protected static readonly int IsEquippedBool = Animator.StringToHash("IsEquipped");
    protected static readonly int UseTrigger = Animator.StringToHash("Use");

    protected PlayerEquipment playerEquipment;

    public bool IsEquipped => playerEquipment.CurrentEquipment == this;
    /// <summary>
    /// Taken from the root object on equip; on drop every child renderer gets this single layer
    /// back.
    /// </summary>
    private int originalLayer = 0;

    private Renderer[] renderers;
    
    private void Awake()
    {
        playerEquipment = FindObjectOfType<PlayerEquipment>();

        renderers = GetComponentsInChildren<Renderer>();
    }
    
    private void Update()
    {
        animator.SetBool(IsEquippedBool, IsEquipped);
    }

    public abstract bool CanInteract(ScalableObject scalableObject);

    public void OnEquip()
    {
        pickAudio.Play();

        originalLayer = gameObject.layer;
        
        foreach (var r in renderers)
        {
            // Every renderer of the held tool is moved to layer 9 while it is held.
            r.gameObject.layer = 9;
        }
    }

    public void OnDrop()
    {
        dropAudio.Play();

        foreach (var r in renderers)
        {
            r.gameObject.layer = originalLayer;
        }
    }

    public virtual bool CanUse()
    {
        // Picking up is only offered when this tool is not held and the player's hands are empty.
        return !IsEquipped && !playerEquipment.HasEquipment;
    }

    public virtual void OnUse()
    {
        if (!IsEquipped && !playerEquipment.HasEquipment)
        {
            playerEquipment.Equip(this);
        }
    }

    public void OnUsedInHands()
    {
        animator.SetTrigger(UseTrigger);
    }
}
