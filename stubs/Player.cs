// The start: plays the engine's part. It creates the first scene's service objects (GameManager, ADManager,
// UnityIAPManager, IAPManager), runs frames for the seconds of game time given as the first argument, then
// pauses and quits.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 30f;

        public static void Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
            LoadFirstScene();
            Run(seconds);
            Pause(true);
            Quit();
        }

        /// <summary>The first scene's service objects, as the start and the tests create them.</summary>
        public static GameManager LoadFirstScene()
        {
            GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
            new GameObject("ADManager").AddComponent<Dorrimex.AD.ADManager>();
            new GameObject("UnityIAPManager").AddComponent<UnityIAPManager>();
            new GameObject("IAPManager").AddComponent<Dorrimex.IAP.IAPManager>();
            return game;
        }

        /// <summary>One frame: time advances, pending Start calls, Update, coroutines, then Invoke timers.</summary>
        public static void Frame(float deltaTime)
        {
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] live = MonoBehaviour.all.ToArray();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.destroyed && mb.enabledState && !mb.started)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.destroyed && mb.enabledState && mb.started) mb.Send("Update");
            }
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.destroyed) mb.StepCoroutines();
            }
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.destroyed) mb.StepTimers();
            }
        }

        /// <summary>Frames of 1/30 s for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame(FrameTime);
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray())
            {
                if (!mb.destroyed) mb.Send("OnApplicationPause", paused);
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray())
            {
                if (!mb.destroyed) mb.Send("OnApplicationQuit");
            }
        }

        /// <summary>Destroys every live GameObject and restarts the clock (tests start fresh).</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.destroyed && (object)go.transform.parent == null) Object.Destroy(go);
            }
            GameObject.all.Clear();
            MonoBehaviour.all.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.unscaledTime = 0f;
            Time.timeScale = 1f;
        }
    }
}
