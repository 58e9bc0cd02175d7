/*
 * Drives a level with timed key input and checks what each walking zone does to the scene. Keys
 * takes a frame count and the keys held for those frames, with steps split by semicolons.
 * Positions follow from the 0.05 per frame walking speed set out below. Final checks cover fades
 * at the end and the event system's update rule.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Play;

/// <summary>
/// Walking W from the start, 0.05 a frame: the boat's zone lies at z 3..5, the trees' 7..9, the
/// bridge's 11..13, the end 15..17 and the reset 19..21.
/// </summary>
public class ZoneTests
{
    [Fact]
    public void BoatSailsToTheEndWhileThePlayerIsInItsZone()
    {
        var level = new Level().Keys("60");
        Near(5, level.Boat.position.x);
        // 80 W frames put the player at z 4, inside the boat's 3..5 zone, and the next 60 frames
        // let the boat sail to z 10.
        level.Keys("80 W;60");
        Near(10, level.Boat.position.z);
        // Walking back to z 0 leaves the zone, and the boat settles at z 4.
        level.Keys("80 S;60");
        Near(4, level.Boat.position.z);
    }

    [Fact]
    public void TreesBlockTheWayWhileThePlayerIsInTheirZone()
    {
        var level = new Level().Keys("1");
        var (left, right) = (level.Trees[0].transform, level.Trees[1].transform);
        Assert.Equal((-6f, 6f), (left.position.x, right.position.x));
        // 160 W frames reach z 8, inside the trees' zone, so the trees close to ±3.
        level.Keys("160 W;60");
        Near(-3, left.position.x);
        Near(3, right.position.x);
        level.Keys("160 S;60");
        Near(-6, left.position.x);
        Near(6, right.position.x);

        left.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(Color.red, Gizmos.color);
        Assert.Equal((left.position, new Vector3(-6, 0.1f, 8)), Gizmos.lastLine);
    }

    [Fact]
    public void BridgeZoneShrinksTheBridgeOnce()
    {
        // 240 W frames reach z 12, inside the bridge's zone, and the zone deactivates, so the
        // shrink to 0.2 happens once.
        var level = new Level().Keys("240 W;60");
        Near(0.2, level.Deck.localScale.x);
        Assert.False(level.BridgeZone.activeSelf);
    }

    [Fact]
    public void ResetZonePutsThePlayerAboveTheResetPoint()
    {
        var level = new Level();
        var body = level.Player.transform;
        // The reset zone begins near step 380; the loop stops once the player is at y 1 or higher,
        // and 400 steps caps it.
        for (int i = 0; i < 400 && body.position.y < 1; i++)
        {
            level.Keys("1 W");
        }

        Assert.Equal(new Vector3(0, 2, 0), body.position);
        // The next step goes on from there.
        level.Keys("1 W");
        Near(0.05, body.position.z);
    }

    [Fact]
    public void EndZoneFadesTheOverlayThenTheText()
    {
        var level = new Level().Keys("1");
        Assert.Equal((0f, 0f), (level.Overlay.alpha, level.EndText.color.a));
        // The end zone deactivates once the player reaches it, near step 300.
        for (int i = 0; i < 400 && level.EndZone.activeSelf; i++)
        {
            level.Keys("1 W");
        }

        Assert.False(level.EndZone.activeSelf);
        // Each 60 frames is half a fade: the overlay goes 0.5 then 1, and only then does the text
        // fade from 0 to 1.
        level.Keys("60");
        Near(0.5, level.Overlay.alpha, 0.02);
        level.Keys("60");
        Near(1, level.Overlay.alpha);
        level.Keys("60");
        Near(0, level.EndText.color.a);
        level.Keys("60");
        Near(1, level.EndText.color.a);
    }

    [Fact]
    public void RewiredEventSystemProcessesWhileCurrentOrAlwaysUpdating()
    {
        var level = new Level().Keys("1");
        Assert.Equal(1, level.EventSystem.processedFrames);
        var other = new GameObject("Other event system").AddComponent<EventSystem>();
        EventSystem.current = other;
        // With another system current, the level's one skips frames until alwaysUpdate is set, and
        // it never takes back current.
        level.Keys("1");
        Assert.Equal(1, level.EventSystem.processedFrames);
        level.EventSystem.alwaysUpdate = true;
        level.Keys("1");
        Assert.Equal(2, level.EventSystem.processedFrames);
        Assert.Same(other, EventSystem.current);
    }
}
