// A stand-in for the Unity engine: its objects and components, with only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        // Live objects only: a prefab is not found.
        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component => Application.Objects.SelectMany(o => o.Components).OfType<T>().ToArray();

        // Copies the prefab's GameObject and components, with their field values, into a live object.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var prefab = (GameObject)original;
            var copy = new GameObject(prefab.name, true) { tag = prefab.tag };
            copy.Components = prefab.Components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform.position = position;
            Application.Objects.Add(copy);
            foreach (var component in copy.Components.ToList())
                Application.Send(component, "Awake");
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Application.Destroyed.Add((GameObject)obj);

        public static void DestroyImmediate(Object obj) => Application.Objects.Remove((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).Kept = true;
    }

    public class GameObject : Object {
        public string name;
        public string tag = "Untagged";
        internal List<Component> Components = new();
        internal bool Kept;

        // A prefab is not live: it is not found, updated or collided, only copied by Instantiate.
        public GameObject(string name, bool prefab = false) {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab)
                Application.Objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() where T : Component => Components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            Components.Add(component);
            if (Application.Objects.Contains(this))
                Application.Send(component, "Awake");
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool Started;

        public string name => gameObject.name;
        public Transform transform => gameObject.transform;
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public AudioSource audio => GetComponent<AudioSource>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject target) {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            return copy;
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component {
    }

    public class SpriteRenderer : Component {
        public Color color = Color.white;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Component {
        public AudioClip clip;

        // Plays nothing: there is no sound here.
        public void Play() {
        }
    }

    public class Animator : Component {
        private string state = "";
        private float time;

        // The animator controller: a state left for the next one once its clip has played.
        public Dictionary<string, string> Next = new();
        public float ClipLength = 0.5f;

        public void Play(string stateName) {
            state = stateName;
            time = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo { Name = state };
        }

        void Update() {
            time += Time.deltaTime;
            if (time >= ClipLength && Next.ContainsKey(state))
                Play(Next[state]);
        }
    }

    public struct AnimatorStateInfo {
        internal string Name;

        public bool IsName(string name) => name == Name;
    }

    public class GUIText : Component {
        public string text;
        public int fontSize;
        public Vector2 pixelOffset;
    }

    public class GUITexture : Component {
        public bool enabled = true;
        public Color color = Color.white;
        public Rect pixelInset;
    }

    public class ExecuteInEditMode : Attribute {
    }
}
