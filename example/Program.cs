// The start: builds the level and plays it from standard input, a status line a frame.
using System;

public static class Program
{
    public static void Main() => new Level().Run(Console.In, Console.Out);
}
