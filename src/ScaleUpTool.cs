/// <summary>
/// Scale-up tool that can act on any scalable object not yet SuperBig.
/// </summary>
public class ScaleUpTool : EquipObject
{
    public override bool CanInteract(ScalableObject scalableObject)
    {
        return scalableObject.CurrentState != ScalableObject.State.SuperBig;
    }
}
