// Stand-in for the Unity engine: no rendering; it runs the game's scripts as Unity would.
// Time, Random, Input (fed by the host, one frame at a time) and Application.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's step: 0.02 s times timeScale.</summary>
        public static float deltaTime => Host.deltaTime;
        public static float timeScale { get => Host.timeScale; set => Host.timeScale = Math.Max(0f, value); }
        public static float timeSinceLevelLoad => (float)Host.sinceLoad;
        public static float unscaledTime => (float)Host.unscaled;
        public static float realtimeSinceStartup => (float)Host.unscaled;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>Between 0 and 1, both included.</summary>
        public static float value => (float)(rng.Next(0, 0x1000001) / (double)0x1000000);
        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
        public static bool GetKeyDown(string name) => Host.keys.Contains(name);
        public static int touchCount => Host.touches.Length;
        public static Touch[] touches => (Touch[])Host.touches.Clone();
    }

    public static class Application
    {
        public static string persistentDataPath => Host.PersistentDataPath;
    }
}
