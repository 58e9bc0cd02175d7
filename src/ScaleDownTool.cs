/*
 * Scale-down tool that can also be upgraded, once, by clicking it while holding the scale-up tool;
 * the upgrade enlarges it and lets it shrink Small objects to SuperSmall.
 */
using UnityEngine;

public class ScaleDownTool : EquipObject
{
    [SerializeField] private AudioSource upgradeAudio;
    
    private static readonly int UpgradeTrigger = Animator.StringToHash("Upgrade");
    
    public bool IsBig { get; private set; }
    
    public override bool CanInteract(ScalableObject scalableObject)
    {
        // SuperSmall objects are refused, and Small ones only when this tool is upgraded.
        return scalableObject.CurrentState != ScalableObject.State.SuperSmall && (scalableObject.CurrentState != ScalableObject.State.Small || IsBig);
    }

    public override bool CanUse()
    {
        // Besides normal pickup, use is offered as an upgrade when it is not held, not yet big,
        // and the player holds the scale-up tool.
        return base.CanUse() || !IsEquipped && !IsBig && playerEquipment.CurrentEquipment is ScaleUpTool;
    }
    
    public override void OnUse()
    {
        if (!IsEquipped && !IsBig && playerEquipment.CurrentEquipment is ScaleUpTool)
        {
            upgradeAudio.Play();
            
            // Upgrading sets the tool to 1.5 times unit scale; nothing shown sets IsBig back to
            // false.
            transform.localScale = Vector3.one * 1.5f;
            
            animator.SetTrigger(UpgradeTrigger);
            
            IsBig = true;
            
            // Returns before base.OnUse, so the upgrade does not also pick the tool up.
            return;
        }

        base.OnUse();
    }
}
