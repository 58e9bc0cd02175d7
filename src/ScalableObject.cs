/*
 * Steps an object through five sizes and eases its uniform scale toward the chosen size each
 * frame. Use is only offered while a tool is held and that tool's CanInteract accepts this
 * object's state. On use, the held tool always plays its use animation; the scale-up tool then
 * moves the object one state larger and the scale-down tool one state smaller, with a sound only
 * when the state changes. Dropping from Small to SuperSmall needs an upgraded scale-down tool, and
 * SuperSmall turns the collider off.
 */
using FirstPersonCharacterController;
using UnityEngine;

public class ScalableObject : MonoBehaviour, ICursorInteractable
{
    public enum State
    {
        SuperSmall,
        Small,
        Normal,
        Big,
        SuperBig,
    }
    /// <summary>
    /// Normal is the starting state and maps to scale 1; the four other scales come from the
    /// serialized fields.
    /// </summary>
    public State CurrentState { get; private set; } = State.Normal;
    
    [SerializeField] private float superSmallScale;
    [SerializeField] private float smallScale;
    [SerializeField] private float bigScale;
    [SerializeField] private float superBigScale;
    
    private PlayerEquipment playerEquipment;
    private AudioEffectPlayer audioEffectPlayer;
    
    private float targetScale = 1f;
    
    private void Awake()
    {
        playerEquipment = FindObjectOfType<PlayerEquipment>();
        audioEffectPlayer = FindObjectOfType<AudioEffectPlayer>();
    }

    private void Update()
    {
        // Only the x scale is read, so the object stays uniformly scaled; at 60 fps each frame
        // covers a fifth of the remaining gap.
        transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.x, targetScale, 0.2f * Time.deltaTime * 60f);
    }

    public void UpdateState(State newState)
    {
        // Setting the same state again is ignored, so the collider is not toggled twice.
        if (newState == CurrentState)
        {
            return;
        }

        CurrentState = newState;
        
        switch (CurrentState)
        {
            case State.SuperSmall:
                if (GetComponent<Collider>() != null)
                {
                    // A SuperSmall object loses its collider; through OnUse it can only leave that
                    // state by growing to Small, which turns it back on.
                    GetComponent<Collider>().enabled = false;    
                }

                targetScale = superSmallScale;
                break;
            case State.Small:
                if (GetComponent<Collider>() != null)
                {
                    GetComponent<Collider>().enabled = true;    
                }

                targetScale = smallScale;
                break;
            case State.Normal:
                
                // Normal and the larger states leave the collider as it is.
                targetScale = 1f;
                break;
            case State.Big:
                targetScale = bigScale;
                break;
            case State.SuperBig:
                targetScale = superBigScale;
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    public bool CanUse()
    {
        if (!playerEquipment.HasEquipment)
        {
            return false;
        }

        return playerEquipment.CurrentEquipment.CanInteract(this);
    }

    public void OnUse()
    {
        if (!playerEquipment.HasEquipment)
        {
            return;
        }
        
        // The use animation plays before any check, so it also plays when the state cannot change.
        playerEquipment.CurrentEquipment.OnUsedInHands();

        if (playerEquipment.CurrentEquipment is ScaleUpTool) 
        {
            switch (CurrentState)
            {
                // SuperBig is the top state, so using the tool again does nothing and plays no
                // sound.
                case State.SuperBig:
                    break;
                case State.SuperSmall:
                    UpdateState(State.Small);
                    audioEffectPlayer.PlayScaleUp();
                break;
                case State.Small:
                    UpdateState(State.Normal);
                    audioEffectPlayer.PlayScaleUp();
                break;
                case State.Normal:
                    UpdateState(State.Big);
                    audioEffectPlayer.PlayScaleUp();
                break;
                case State.Big:
                    UpdateState(State.SuperBig);
                    audioEffectPlayer.PlayScaleUp();
                break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        
        // A tool cannot be both kinds, so at most one of these two blocks runs.
        if (playerEquipment.CurrentEquipment is ScaleDownTool)
        {
            switch (CurrentState)
            {
                case State.SuperSmall:
                    break;
                case State.Small:
                    // Only the upgraded, enlarged scale-down tool can shrink a Small object to
                    // SuperSmall; otherwise the object stays Small and no sound plays.
                    if (((ScaleDownTool) playerEquipment.CurrentEquipment).IsBig)
                    {
                        UpdateState(State.SuperSmall);
                        audioEffectPlayer.PlayScaleDown();
                    }
                    else
                    {
                        break;
                    }

                    break;
                case State.Normal:
                    UpdateState(State.Small);
                    audioEffectPlayer.PlayScaleDown();
                    break;
                case State.Big:
                    UpdateState(State.Normal);
                    audioEffectPlayer.PlayScaleDown();
                    break;
                case State.SuperBig:
                    UpdateState(State.Big);
                    audioEffectPlayer.PlayScaleDown();
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
