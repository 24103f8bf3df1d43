// Not part of the engine's API: the calls by which a host (example/ and the tests) plays the
// engine's part in this stand-in: it loads a scene, feeds input and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60;

        /// <summary>
        /// Application.persistentDataPath; null for the default folder, ~/.config/space-game.
        /// </summary>
        public static string DataPath;

        private static bool loading;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<string> labels = new List<string>();

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// What GUI.Label drew in the last frame.
        /// </summary>
        public static IReadOnlyList<string> Labels
        {
            get { return labels; }
        }

        /// <summary>
        /// Destroys what is loaded and starts the clocks afresh, builds the new scene, then wakes
        /// its active objects in creation order, as the engine does once a scene is read.
        /// </summary>
        public static void LoadScene(Action build)
        {
            foreach (var item in GameObject.scene.ToArray())
            {
                Object.Destroy(item);
            }
            assets.Clear();
            labels.Clear();
            Time.time = 0;
            Time.timeSinceLevelLoad = 0;
            QuitRequested = false;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var item in GameObject.scene.ToArray())
            {
                foreach (var behaviour in item.components.OfType<MonoBehaviour>().ToArray())
                {
                    Awaken(behaviour);
                }
            }
        }

        /// <summary>
        /// Puts an asset under a Resources path; a game object put there becomes a prefab, outside
        /// the scene.
        /// </summary>
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                prefab.isAsset = true;
            }
            assets[path] = asset;
        }

        public static void SetInput(Vector3 mousePosition, bool mouseDown = false, bool mouseUp = false, KeyCode[] keysDown = null, KeyCode[] keysHeld = null, Touch[] touches = null)
        {
            Input.mousePosition = mousePosition;
            Input.mouseDown = mouseDown;
            Input.mouseUp = mouseUp;
            Input.keysDown = new HashSet<KeyCode>(keysDown ?? new KeyCode[0]);
            Input.keysHeld = new HashSet<KeyCode>((keysHeld ?? new KeyCode[0]).Concat(Input.keysDown));
            Input.touches = touches ?? new Touch[0];
        }

        /// <summary>
        /// One frame: Start for behaviours not yet started, then Update, then OnGUI, for those
        /// active in the hierarchy. The input set for the frame is cleared after it.
        /// </summary>
        public static void RunFrame(float deltaTime = FrameTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            foreach (var behaviour in Behaviours(false))
            {
                if (IsLive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in Behaviours(true))
            {
                if (IsLive(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            labels.Clear();
            foreach (var behaviour in Behaviours(true))
            {
                if (IsLive(behaviour))
                {
                    Send(behaviour, "OnGUI");
                }
            }
            SetInput(Input.mousePosition);
        }

        private static MonoBehaviour[] Behaviours(bool started)
        {
            return GameObject.scene.ToArray().SelectMany(item => item.components.OfType<MonoBehaviour>())
                .Where(behaviour => IsLive(behaviour) && behaviour.started == started).ToArray();
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls Awake on the object's behaviours and its children's that are newly active.
        /// </summary>
        internal static void Awaken(GameObject target)
        {
            if (!target.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Awaken(behaviour);
            }
            foreach (var child in target.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (loading || behaviour.awoken || !IsLive(behaviour))
            {
                return;
            }
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        /// <summary>
        /// Calls a message method found by name on the most derived class that declares it.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static string DefaultDataPath()
        {
            return DataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "space-game");
        }
    }
}
