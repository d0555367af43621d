// Stand-in for the Unity engine: only the UnityEngine and UnityEngine.UI members that the garage
// menu and its example call. It keeps objects, components and saves in memory and in a plain file;
// it renders nothing, has no physics and loads no scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        /// <summary>
        /// Copies the whole hierarchy of a GameObject. Public fields of the copied components that
        /// point into the original hierarchy are pointed at the copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)original).Copy(copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                foreach (var field in component.GetType().GetFields())
                {
                    object value = field.GetValue(component);
                    if (value is Object[] array)
                    {
                        var relinked = (Object[])array.Clone();
                        for (int i = 0; i < relinked.Length; i++)
                        {
                            relinked[i] = Relink(relinked[i], copies);
                        }
                        field.SetValue(component, relinked);
                    }
                    else if (value is Object obj)
                    {
                        field.SetValue(component, Relink(obj, copies));
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static Object Relink(Object obj, Dictionary<Object, Object> copies)
        {
            return obj != null && copies.TryGetValue(obj, out Object copy) ? copy : obj;
        }

        /// <summary>
        /// This stub marks only this object as destroyed, at once, and detaches it from its parent;
        /// its children still test true. Unity destroys the whole hierarchy, and only after the
        /// current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
            }
        }
    }

    public class GameObject : Object
    {
        List<Component> attached = new List<Component>();
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                Attach((Component)Activator.CreateInstance(type));
            }
        }

        public Transform transform => (Transform)attached[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return attached.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            attached.Add(component);
            return component;
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)Clone();
            copies[this] = copy;
            copy.attached = attached.ConvertAll(c => (Component)(copies[c] = c.Clone()));
            copy.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera made last.</summary>
        public static Camera main;

        /// <summary>
        /// Here main is simply the camera constructed last, whereas Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public Camera()
        {
            main = this;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>Turns along the shorter arc, t clamped to 0..1.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float sign = dot < 0 ? -1 : 1;
            float angle = (float)Math.Acos(Math.Min(dot * sign, 1));
            float wa = 1 - t, wb = t;
            if (angle > 0.001f)
            {
                wa = (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle));
                wb = (float)(Math.Sin(t * angle) / Math.Sin(angle));
            }
            wb *= sign;
            return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color magenta => new Color(1, 0, 1, 1);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    /// <summary>Integer saves, kept in PlayerPrefs.txt in the working folder between runs.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites PlayerPrefs.txt immediately. Unity writes to disk only on
            // PlayerPrefs.Save or when the application quits.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    /// <summary>No scenes exist here: LoadLevel records the level's name.</summary>
    public static class Application
    {
        /// <summary>
        /// Here isPlaying is a writable field that Quit sets to false, while in Unity it is a
        /// read-only property.
        /// </summary>
        public static bool isPlaying = true;
        public static string loadedLevelName = "";

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }

        public static void Quit()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        /// <summary>
        /// This color starts as all zeros with alpha 0, while Unity's Graphic color starts as
        /// opaque white.
        /// </summary>
        public Color color;
    }

    public class Button : Behaviour
    {
    }
}
