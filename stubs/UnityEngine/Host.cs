// Stand-in for the Unity player's own part, which only the host (the example and the tests) calls:
// scene builders in place of scene files, prefabs, running frames, touches, clicks and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        // A builder creates the scene's objects; their Awake runs once all of them exist.
        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

        // An object outside the scene, to be cloned by Instantiate. Build a prefab's children inside a scene builder.
        public static GameObject Prefab(string name, params Type[] components)
        {
            Engine.makingPrefab = true;
            try
            {
                return new GameObject(name, components);
            }
            finally
            {
                Engine.makingPrefab = false;
            }
        }

        public static void LoadScene(string name) => Engine.Load(name);

        public static string SceneName => Engine.sceneName;

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Step();
            }
        }

        public static void SetAxis(string axisName, float value) => Engine.axes[axisName] = value;

        // Active scene objects in the order they were made.
        public static List<GameObject> Objects => Engine.FindAll(go => true);

        public static bool Press(string name) => Point<IPointerDownHandler>(name, null, (h, e) => h.OnPointerDown(e));

        public static bool Release(string name) => Point<IPointerUpHandler>(name, null, (h, e) => h.OnPointerUp(e));

        public static bool Drag(string name, float x, float y) => Point<IDragHandler>(name, new Vector2(x, y), (h, e) => h.OnDrag(e));

        private static bool Point<T>(string name, Vector2? at, Action<T, PointerEventData> handle)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
            {
                return false;
            }
            PointerEventData data = new PointerEventData { position = at ?? (Vector2)go.transform.position };
            foreach (T handler in go.components.OfType<T>().ToArray())
            {
                handle(handler, data);
            }
            return true;
        }

        // Clicks the k-th (from 1) active button of that name, when it is interactable.
        public static bool Click(string name, int k = 1)
        {
            Button button = Engine.FindAll(go => go.name == name && go.GetComponent<Button>() != null)
                .Select(go => go.GetComponent<Button>()).ElementAtOrDefault(k - 1);
            if (button == null || !button.interactable)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        // The clips played since the last call.
        public static List<string> TakeSounds()
        {
            List<string> played = new List<string>(Engine.sounds);
            Engine.sounds.Clear();
            return played;
        }

        // Exceptions that scripts threw (Unity logs them and goes on).
        public static List<Exception> Errors => Engine.errors;

        // Destroys every object, those kept across scenes too, and forgets timers and input.
        public static void Reset() => Engine.Reset();
    }
}
