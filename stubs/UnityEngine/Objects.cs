// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only the members the game's scripts and the start call. Objects live in the scene
// that Engine runs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object iObject)
        {
            Engine.toDestroy.Add(iObject);
        }

        public static void DestroyObject(Object iObject)
        {
            Destroy(iObject);
        }

        /// <summary>
        /// Clones a GameObject with its components and children. An inactive object stands for a
        /// prefab here, so the clone comes up active.
        /// </summary>
        public static Object Instantiate(Object iOriginal, Vector3 iPosition, Quaternion iRotation)
        {
            GameObject theClone = ((GameObject)iOriginal).Clone(null);
            theClone.activeSelf = true;
            theClone.transform.position = iPosition;
            theClone.transform.rotation = iRotation;
            return theClone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string iName)
        {
            name = iName;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string iName)
        {
            return Engine.objects.Find(theObject => theObject.name == iName && theObject.activeInHierarchy);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component theComponent in components)
            {
                if (theComponent is T)
                    return (T)theComponent;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T theComponent = new T();
            theComponent.gameObject = this;
            components.Add(theComponent);
            return theComponent;
        }

        /// <summary>
        /// Sends OnEnable or OnDisable when the object's state in the hierarchy changes.
        /// </summary>
        public void SetActive(bool iActive)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = iActive;
            if (wasActive != activeInHierarchy)
                Engine.Notify(this, iActive ? "OnEnable" : "OnDisable");
        }

        internal GameObject Clone(Transform iParent)
        {
            GameObject theClone = new GameObject(iParent == null ? name + "(Clone)" : name);
            theClone.tag = tag;
            theClone.activeSelf = activeSelf;
            theClone.transform.parent = iParent;
            theClone.transform.localPosition = transform.localPosition;
            theClone.transform.localScale = transform.localScale;
            foreach (Component theComponent in components)
            {
                if (!(theComponent is Transform))
                    theClone.components.Add(theComponent.CloneFor(theClone));
            }
            foreach (Transform theChild in transform.children)
            {
                theChild.gameObject.Clone(theClone.transform);
            }
            return theClone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CloneFor(GameObject iObject)
        {
            Component theClone = (Component)MemberwiseClone();
            theClone.gameObject = iObject;
            return theClone;
        }
    }

    /// <summary>
    /// Positions are kept relative to the parent, so children follow it.
    /// </summary>
    public class Transform : Component
    {
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Keeps the world position when the parent changes, as Unity does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 thePosition = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = thePosition;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield now, and on from there in later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator iRoutine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = iRoutine });
        }
    }
}
