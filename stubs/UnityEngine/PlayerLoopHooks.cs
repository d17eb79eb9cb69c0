// Unity stand-in: the frame hooks through which the UniRx and DOTween stand-ins run on the engine's simulated clock.
using System;

namespace UnityEngine
{
    public static class PlayerLoopHooks
    {
        // Each frame, after every Update: UniRx timers.
        public static event Action Timers;
        // Each frame, after the coroutines: DOTween tweens.
        public static event Action Tweens;
        // When a scene is unloaded (LoadScene, Player.Reset): pending timers and tweens are dropped.
        public static event Action SceneUnloaded;

        public static void RunTimers() { Timers?.Invoke(); }
        public static void RunTweens() { Tweens?.Invoke(); }
        public static void UnloadScene() { SceneUnloaded?.Invoke(); }
    }
}
