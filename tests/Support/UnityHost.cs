using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using Project.Scripts.IA;
using UnityEngine;
using Xunit;

// The Unity stand-in and the project's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Support
{
    /// <summary>Plays the host's part for one test: a fresh scene and a fresh persistent data folder.</summary>
    public static class UnityHost
    {
        public static string NewScene()
        {
            EngineLoop.Reset();
            string folder = Path.Combine(Path.GetTempPath(), "cardgame-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
            return folder;
        }

        /// <summary>
        /// As GameManager.Start does on the main thread before any command is hashed; and DumbRobot,
        /// which keeps its generator from the first game it saw, starts again from the next game's seed.
        /// </summary>
        public static void FreshRules()
        {
            AHashableCommand.SHA = SHA1.Create();
            typeof(DumbRobot).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public static T Create<T>(string name = null) where T : MonoBehaviour
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.Tick();
            }
        }
    }
}
