// Stand-in for the Unity engine's object model (UnityEngine): objects, components, behaviours,
// scriptable objects and transforms. The scene and the life cycle are kept by Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static Object FindObjectOfType(Type type) { return Host.FindObjectOfType(type); }

        /// <summary>Clones a GameObject with its children, a component's object, or an asset.</summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original); }

        public static void Destroy(Object obj) { Host.Destroy(obj); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        internal bool isPrefab;
        internal bool destroyed;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return isActive; } }
        public bool activeInHierarchy { get { return isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (isActive == value) return;
            isActive = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>A Transform type replaces the object's transform (as a RectTransform does in Unity).</summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            if (component is Transform newTransform)
            {
                Transform old = transform;
                newTransform.CopyFrom(old);
                components[0] = newTransform;
                newTransform.owner = this;
                return newTransform;
            }
            Attach(component);
            Host.Refresh(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner == null) base.name = value; else owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; if (owner != null) Host.Refresh(owner); }
        }
    }

    /// <summary>
    /// Made with new (not AddComponent) it is a plain object: no GameObject, no life cycle.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        internal List<Host.Routine> routines = new List<Host.Routine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { Host.StopCoroutines(this); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            // The name is set to the type's name here; a ScriptableObject made by Unity's
            // CreateInstance starts with an empty name.
            instance.name = typeof(T).Name;
            return instance;
        }
    }

    /// <summary>
    /// Position and rotation compose through the parents (rotation in Unity's Z, X, Y order);
    /// scale is kept but not composed.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos;
        private Vector3 localEuler;
        private Vector3 scale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        /// <summary>
        /// Stored exactly as written, so 370 reads back as 370; Unity keeps a rotation and reads
        /// back angles normalised to 0 to 360, giving 10.
        /// </summary>
        public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + Rotation3.Apply(parentTransform.WorldRotation, localPos); }
            set { localPos = parentTransform == null ? value : Rotation3.Apply(Rotation3.Transpose(parentTransform.WorldRotation), value - parentTransform.position); }
        }

        public Vector3 eulerAngles
        {
            // Through ToEuler the angles come out between -180 and 180 (x between -90 and 90),
            // whereas Unity's eulerAngles gives 0 to 360.
            get { return parentTransform == null ? localEuler : Rotation3.ToEuler(WorldRotation); }
            set { localEuler = parentTransform == null ? value : Rotation3.ToEuler(Rotation3.Multiply(Rotation3.Transpose(parentTransform.WorldRotation), Rotation3.FromEuler(value))); }
        }

        internal double[] WorldRotation
        {
            get
            {
                double[] local = Rotation3.FromEuler(localEuler);
                return parentTransform == null ? local : Rotation3.Multiply(parentTransform.WorldRotation, local);
            }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            double[] worldRotation = WorldRotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            // Only position and rotation are kept here and localScale is left as it was; Unity
            // also changes localScale so that the world scale stays.
            if (worldPositionStays)
            {
                position = worldPosition;
                localEuler = newParent == null ? Rotation3.ToEuler(worldRotation) : Rotation3.ToEuler(Rotation3.Multiply(Rotation3.Transpose(newParent.WorldRotation), worldRotation));
            }
            if (owner != null) Host.Refresh(owner);
        }

        internal void CopyFrom(Transform other)
        {
            localPos = other.localPos;
            localEuler = other.localEuler;
            scale = other.scale;
            parentTransform = other.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
            foreach (Transform child in other.children)
            {
                child.parentTransform = this;
                children.Add(child);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax = new Vector2(1, 1);
    }

    /// <summary>3 x 3 rotation matrices, row-major; Euler angles in degrees, applied Z, then X, then Y.</summary>
    internal static class Rotation3
    {
        private const double Rad = System.Math.PI / 180.0;

        public static double[] FromEuler(Vector3 e)
        {
            double cx = System.Math.Cos(e.x * Rad), sx = System.Math.Sin(e.x * Rad);
            double cy = System.Math.Cos(e.y * Rad), sy = System.Math.Sin(e.y * Rad);
            double cz = System.Math.Cos(e.z * Rad), sz = System.Math.Sin(e.z * Rad);
            return new[]
            {
                cy * cz + sy * sx * sz, -cy * sz + sy * sx * cz, sy * cx,
                cx * sz, cx * cz, -sx,
                -sy * cz + cy * sx * sz, sy * sz + cy * sx * cz, cy * cx
            };
        }

        public static Vector3 ToEuler(double[] m)
        {
            double x = System.Math.Asin(System.Math.Max(-1, System.Math.Min(1, -m[5])));
            double y, z;
            if (System.Math.Abs(m[5]) < 0.999999)
            {
                y = System.Math.Atan2(m[2], m[8]);
                z = System.Math.Atan2(m[3], m[4]);
            }
            else
            {
                y = System.Math.Atan2(-m[6], m[0]);
                z = 0;
            }
            return new Vector3((float)(x / Rad), (float)(y / Rad), (float)(z / Rad));
        }

        public static double[] Multiply(double[] a, double[] b)
        {
            double[] r = new double[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i * 3 + j] = a[i * 3] * b[j] + a[i * 3 + 1] * b[3 + j] + a[i * 3 + 2] * b[6 + j];
            return r;
        }

        public static double[] Transpose(double[] m)
        {
            return new[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] };
        }

        public static Vector3 Apply(double[] m, Vector3 v)
        {
            return new Vector3((float)(m[0] * v.x + m[1] * v.y + m[2] * v.z), (float)(m[3] * v.x + m[4] * v.y + m[5] * v.z), (float)(m[6] * v.x + m[7] * v.y + m[8] * v.z));
        }
    }
}
