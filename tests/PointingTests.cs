using UnityEngine;
using Xunit;
using static Play;
using State = ScalableObject.State;

/// <summary>
/// From the start, facing north: the scale-up tool lies at yaw 45 and pitch 50, the crate at yaw
/// 90 and pitch 40, the scale-down tool at yaw 225 and pitch 50, the bridge at yaw 270 and pitch 40
/// and the PickableObject at yaw -45 and pitch 50. Mouse deltas turn by that many degrees.
/// </summary>
public class PointingTests
{
    private const string TakeScaleUp = "1 MouseX=45 MouseY=-50;1 Mouse0;", ToCrate = "1 MouseX=45 MouseY=10;";

    [Fact]
    public void PointingSelectsWhatCanBeUsedWithinReachAndUsesItOnce()
    {
        var level = new Level().Keys("1 MouseX=90 MouseY=-40");
        // With empty hands the crate's CanUse fails.
        Assert.False(level.CursorController.IsSelecting);
        level.Keys("1 MouseX=-45 MouseY=-10");
        Assert.Same(level.ScaleUp, level.CursorController.CursorInteractable);
        level.Keys("5 Mouse0;" + ToCrate);
        Assert.Same(level.ScaleUp, level.Equipment.CurrentEquipment);
        Assert.True(level.CursorController.IsSelecting);
        // Backing away 0.6 puts the crate 1.6 away, past the interaction distance of 1.5.
        level.Keys("12 S");
        Assert.False(level.CursorController.IsSelecting);
        level.Keys("12 W;5 Mouse0");
        Assert.Equal(State.Big, level.Crate.CurrentState);
    }

    [Fact]
    public void HudFollowsSelectionAndHands()
    {
        var level = new Level().Keys("1 MouseX=45 MouseY=-50;59");
        Assert.Equal(Color.red, level.CursorImage.color);
        Near(1.5, level.CursorTransform.localScale.x);
        Assert.Equal((false, true, false), Hints(level));
        Assert.Equal("[space] - jump", level.JumpText.text);

        // Looking up at nothing with the tool held.
        level.Keys("1 Mouse0;1 MouseY=100;59");
        Assert.Equal(Color.white, level.CursorImage.color);
        Near(1, level.CursorTransform.localScale.x);
        Assert.Equal((false, false, true), Hints(level));
        Assert.Equal("Cannot jump with items", level.JumpText.text);
        // The scale-down tool on the floor, selectable to upgrade, but the hands are full.
        level.Keys("1 MouseX=180 MouseY=-100");
        Assert.Equal((true, false, true), Hints(level));
        level.Keys("1 Q");
        Assert.Equal((false, true, false), Hints(level));
        Assert.Equal("[space] - jump", level.JumpText.text);
    }

    private static (bool use, bool pick, bool drop) Hints(Level level) => (level.UseHint.activeSelf, level.PickHint.activeSelf, level.DropHint.activeSelf);

    [Fact]
    public void ToolIsPickedIntoTheHandsAndDroppedOntoWhatLiesBelow()
    {
        var level = new Level().Keys(TakeScaleUp + "1");
        var tool = level.ScaleUp.transform;
        Assert.Same(tool, level.Equipment.CurrentEquipment.transform);
        Assert.Equal(Vector3.zero, tool.localPosition);
        Assert.Equal(Quaternion.identity, tool.localRotation);
        Assert.Equal(9, tool.gameObject.layer);
        Assert.Contains("pick", Level.Playing());
        Assert.True(Animated(tool, "IsEquipped"));

        // Down onto the lower floor, 2 below the upper one.
        level.Keys("1 MouseX=-45 MouseY=50;220 S;1 Q");
        Near(-1.7, tool.position.y);
        Assert.Equal(Vector3.zero, tool.rotation.eulerAngles);
        Assert.Equal(0, tool.gameObject.layer);
        Assert.Contains("drop", Level.Playing());
        Assert.False(level.Equipment.HasEquipment);
        level.Keys("1");
        Assert.False(Animated(tool, "IsEquipped"));
    }

    [Fact]
    public void CrateStepsUpToSuperBigAndDownToSmall()
    {
        var level = new Level().Keys(TakeScaleUp + ToCrate + "1 Mouse0");
        Assert.Equal(State.Big, level.Crate.CurrentState);
        Assert.True(Animated(level.ScaleUp, "Use"));
        Assert.Contains("scale up", Level.Playing());
        level.Keys("60");
        Near(1.5, level.Crate.transform.localScale.x);
        level.Keys("1 Mouse0;60;1 Mouse0");
        Assert.Equal(State.SuperBig, level.Crate.CurrentState);
        Assert.False(level.CursorController.IsSelecting);
        Near(2, level.Crate.transform.localScale.x);

        level.Keys("1 Q;1 MouseX=135 MouseY=-10;1 Mouse0;1 MouseX=-135 MouseY=10");
        Assert.Same(level.ScaleDown, level.Equipment.CurrentEquipment);
        level.Keys("1 Mouse0");
        Assert.Contains("scale down", Level.Playing());
        level.Keys("1;1 Mouse0;1;1 Mouse0;1;1 Mouse0;60");
        Assert.Equal(State.Small, level.Crate.CurrentState);
        Near(0.5, level.Crate.transform.localScale.x);
        Assert.False(level.CursorController.IsSelecting);
    }

    [Fact]
    public void ScaleUpToolUpgradesTheScaleDownToolOnceAndItReachesSuperSmall()
    {
        var level = new Level().Keys(TakeScaleUp + "1 MouseX=180;1 Mouse0");
        Assert.True(level.ScaleDown.IsBig);
        Near(1.5, level.ScaleDown.transform.localScale.x);
        Assert.Contains("upgrade", Level.Playing());
        Assert.True(Animated(level.ScaleDown, "Upgrade"));
        Assert.Same(level.ScaleUp, level.Equipment.CurrentEquipment);
        level.Keys("10;1 Mouse0");
        Assert.False(level.CursorController.IsSelecting);
        Assert.DoesNotContain("upgrade", Level.Playing());

        level.Keys("1 Q;1 Mouse0;1 MouseX=-135 MouseY=10;1 Mouse0;1;1 Mouse0");
        Assert.Equal(State.SuperSmall, level.Crate.CurrentState);
        Assert.False(level.Crate.GetComponent<Collider>().enabled);
        // The scale-up tool lies where it was dropped, at the player's feet, which pushed the player
        // aside: it is at yaw 261 and pitch 71, the crate at yaw 99 and pitch 48.
        level.Keys("1 Q;1 MouseX=171 MouseY=-31;1 Mouse0;1 MouseX=-162 MouseY=23;1 Mouse0");
        Assert.Equal(State.Small, level.Crate.CurrentState);
        Assert.True(level.Crate.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void BridgeGrowsWithTeleportAndShrinksWithinItsGates()
    {
        var level = new Level().Keys("1 MouseX=-135 MouseY=-50;1 Mouse0;1 MouseX=45 MouseY=10;1 Mouse0;60");
        Near(0.2, level.Deck.localScale.x);
        Assert.False(level.CursorController.IsSelecting);

        level.Keys("1 Q;1 MouseX=135 MouseY=-10;1 Mouse0;1 MouseX=-135 MouseY=10;1 Mouse0;60");
        Near(3, level.Deck.localScale.x);
        Assert.Equal(new Vector3(-5, 0, 0), level.Player.transform.position);
        // Back at the bridge from the teleport target, facing it.
        level.Keys("1 MouseX=180;60 W");
        Assert.False(level.CursorController.IsSelecting);
    }

    [Fact]
    public void PickableObjectIsHiddenOnUse()
    {
        var level = new Level().Keys("1 MouseX=-45 MouseY=-50;1 Mouse0");
        Assert.False(level.Pickable.gameObject.activeSelf);
    }
}
