/*
 * Plays a fresh Level per fact: Keys feeds semicolon-separated lines and returns the level, so
 * each later call goes on from where the earlier one left the player. Track runs single frames
 * with the given keys and keeps the lowest and highest of a read value, which is how the jump top,
 * landing dip and camera bob are measured.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MovingTests
{
    [Fact]
    public void WalkMovesAlongTheFacingOnTheFloor()
    {
        var level = new Level().Keys("10 W");
        var body = level.Player.transform;
        // moveSpeed 0.05 x 60 x 1/60 a frame.
        Near(0.5, body.position.z);
        Near(0, body.position.y);
        // Ten frames back return z to 0, then ten to the right give x 0.5, so D moves along +x
        // while the body faces +z.
        level.Keys("10 S;10 D");
        Near(0, body.position.z);
        Near(0.5, body.position.x);
        level.Keys("10 A");
        Near(0, body.position.x);
    }

    [Fact]
    public void WallStopsTheWalk()
    {
        // Far enough south to drop off the ledge to the lower floor at y -2 and then be held at z
        // -13.7.
        var body = new Level().Keys("400 S").Player.transform;
        Near(-13.7, body.position.z);
        Near(-2, body.position.y);
    }

    [Fact]
    public void SprintGoesHalfAgainAsFar()
    {
        float walked = new Level().Keys("60 W").Player.transform.position.z;
        float sprinted = new Level().Keys("60 LeftShift W").Player.transform.position.z;
        Assert.InRange(sprinted / walked, 1.4, 1.5);
    }

    [Fact]
    public void CrouchLowersTheHeightAndHeadAndHalvesTheSpeed()
    {
        var level = new Level().Keys("60 LeftControl");
        // After 60 crouched frames the height and head have settled; ten more frames forward then
        // cover 0.25, half the 0.5 of the plain walk.
        Near(1, level.Controller.height);
        Near(0.8, level.Head.localPosition.y);
        level.Keys("10 LeftControl W");
        Near(0.25, level.Player.transform.position.z);
    }

    [Fact]
    public void JumpRisesAboutJumpHeightAndLands()
    {
        var level = new Level().Keys("1;1 Space");
        var (_, top) = level.Track(90, "", () => level.Player.transform.position.y);
        Near(1, top, 0.1);
        Near(0, level.Player.transform.position.y);
    }

    [Fact]
    public void JumpDoesNothingWithAToolHeld()
    {
        var level = new Level().Keys("1 MouseX=45 MouseY=-50;1 Mouse0;1");
        Assert.NotNull(level.Equipment.CurrentEquipment);
        var (_, top) = level.Track(30, "Space", () => level.Player.transform.position.y);
        Assert.True(top < 0.01);
    }

    [Fact]
    public void CeilingLowersTheJumpToTheGap()
    {
        // Under the slab the gap above the head is 0.5, so the jump starts at the speed of a 0.5 jump.
        var level = new Level().Keys("80 S;1 Space");
        // Traced: sqrt(2 x 9.81 x 0.5) is about 3.132, one frame of gravity (9.81/60) takes 0.164
        // off, and 2.969/60 gives about 0.049 of rise after the first frame.
        Near((Mathf.Sqrt(2 * 9.81f * 0.5f) - 9.81f / 60) / 60, level.Player.transform.position.y, 0.005);
        var (_, top) = level.Track(60, "", () => level.Player.transform.position.y);
        Assert.True(top <= 0.5);
    }

    [Fact]
    public void WalkingOffTheLedgeFallsAndTheLandingDipsTheCamera()
    {
        var level = new Level().Keys("170 S");
        var (dip, _) = level.Track(90, "", () => level.Camera.transform.localPosition.y);
        Near(-2, level.Player.transform.position.y);
        // A tenth of the 2 unit drop at the top of the fallMovement curve, then back.
        Near(-0.2, dip);
        Near(0, level.Camera.transform.localPosition.y);
    }

    [Fact]
    public void MouseTurnsTheBodyAndTiltsTheHeadWithinNinetyDegrees()
    {
        var level = new Level().Keys("1 MouseX=30 MouseY=-200");
        Near(30, level.Player.transform.eulerAngles.y);
        // MouseY=-200 is more than the 90 allowed, so the tilt stops at 90; MouseY=400 then swings
        // to the other limit, -90, which eulerAngles wraps to 270.
        Near(90, level.Head.localEulerAngles.x, 0.1);
        level.Keys("1 MouseY=400");
        Near(270, level.Head.localEulerAngles.x, 0.1);
    }

    [Fact]
    public void StrafingTiltsTheHead()
    {
        var level = new Level().Keys("60 D");
        // A roll of -1 degree, read back as 359 after wrapping.
        Near(359, level.Head.localEulerAngles.z);
    }

    [Fact]
    public void WalkingBobsTheCameraAndPlaysAStepEachBob()
    {
        var level = new Level();
        int steps = 0;
        bool wasPlaying = false;
        var (low, high) = level.Track(120, "W", () =>
        {
            // Counts only frames where the step audio starts playing, so a sound lasting several
            // frames counts once.
            steps += level.StepAudio.isPlaying && !wasPlaying ? 1 : 0;
            wasPlaying = level.StepAudio.isPlaying;
            return level.Camera.transform.localPosition.y;
        });
        Near(0.08, high);
        Near(-0.08, low);
        Assert.Equal(4, steps);
    }

    [Fact]
    public void ZoomAndSprintSetTheFieldOfViewAndBlur()
    {
        Near(40, new Level().Keys("120 Mouse1").Camera.fieldOfView, 0.1);
        var level = new Level().Keys("120 LeftShift W");
        Near(57.5, level.Camera.fieldOfView, 0.1);
        Near(0.75, level.Blur.intensity.value);
    }
}
