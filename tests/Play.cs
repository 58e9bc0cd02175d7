using System;
using System.IO;
using UnityEngine;
using Xunit;

// The level and the engine stand-in are static, so one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's level with typed lines, as its start does.
/// </summary>
public static class Play
{
    public static Level Keys(this Level level, string lines)
    {
        level.Run(new StringReader(lines.Replace(';', '\n')), TextWriter.Null);
        return level;
    }

    /// <summary>
    /// Runs single frames with these keys and returns the lowest and highest value read after each.
    /// </summary>
    public static (float min, float max) Track(this Level level, int frames, string keys, Func<float> value)
    {
        float min = float.PositiveInfinity, max = float.NegativeInfinity;
        for (int i = 0; i < frames; i++)
        {
            level.Keys("1 " + keys);
            min = Math.Min(min, value());
            max = Math.Max(max, value());
        }

        return (min, max);
    }

    public static bool Animated(Component owner, string parameter) => owner.GetComponent<Animator>().GetBool(Animator.StringToHash(parameter));

    public static void Near(double expected, double actual, double tolerance = 0.01) => Assert.InRange(actual, expected - tolerance, expected + tolerance);
}
