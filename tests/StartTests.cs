/*
 * Checks that one loaded frame sets a 60 frame rate and full screen, and that after Escape the
 * frame count stops at 2.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameLoaderSetsFrameRateAndFullScreenAndEscapeQuits()
    {
        var level = new Level().Keys("1");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(Screen.fullScreen);

        level.Keys("1 Escape;5");
        Assert.True(level.Quit);
        Assert.Equal(2, Time.frameCount);
    }
}
