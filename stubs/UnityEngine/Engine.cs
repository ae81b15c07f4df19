// Stand-in for the Unity engine's player loop: the start and the tests run the scene one frame at a
// time. Messages to behaviours (Awake, Start, Update, OnEnable, OnDisable, OnTriggerEnter,
// OnApplicationPause) are found by name, private ones too, as Unity does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeTime;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        private static List<Routine> routines = new List<Routine>();
        private static HashSet<(BoxCollider, BoxCollider)> overlaps = new HashSet<(BoxCollider, BoxCollider)>();
        private static float time;

        /// <summary>
        /// Unloads the scene: its active behaviours get OnDisable, and nothing of it runs again.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject theObject in objects.ToList())
            {
                // Unity also sends OnDestroy when a scene is unloaded; this stub sends none.
                if (theObject.transform.parent == null && theObject.activeSelf)
                    Notify(theObject, "OnDisable");
            }
            objects.Clear();
            toDestroy.Clear();
            routines.Clear();
            overlaps.Clear();
        }

        /// <summary>
        /// One frame of Time.deltaTime, with iKeyDown (or no key) held down for it.
        /// </summary>
        public static void RunFrame(string iKeyDown)
        {
            Input.keyDown = iKeyDown;
            // Awake and OnEnable wait for the next RunFrame here; Unity calls them when the
            // component is added.
            foreach (MonoBehaviour theBehaviour in ActiveComponents<MonoBehaviour>())
            {
                if (theBehaviour.awoken || !theBehaviour.gameObject.activeInHierarchy)
                    continue;
                theBehaviour.awoken = true;
                Send(theBehaviour, "Awake");
                Send(theBehaviour, "OnEnable");
            }
            foreach (MonoBehaviour theBehaviour in ActiveComponents<MonoBehaviour>())
            {
                if (theBehaviour.started || !theBehaviour.awoken || !theBehaviour.gameObject.activeInHierarchy)
                    continue;
                theBehaviour.started = true;
                Send(theBehaviour, "Start");
            }
            CheckTriggers();
            foreach (MonoBehaviour theBehaviour in ActiveComponents<MonoBehaviour>())
            {
                if (theBehaviour.started && theBehaviour.gameObject.activeInHierarchy)
                    Send(theBehaviour, "Update");
            }
            time += Time.deltaTime;
            foreach (Routine theRoutine in routines.ToList())
            {
                if (theRoutine.resumeTime <= time)
                    Step(theRoutine);
            }
            foreach (Object theObject in toDestroy.ToList())
            {
                if (theObject is GameObject)
                    Remove((GameObject)theObject);
                else if (theObject is Component)
                    ((Component)theObject).gameObject.components.Remove((Component)theObject);
            }
            toDestroy.Clear();
            Input.keyDown = null;
        }

        /// <summary>
        /// Sends a message, such as OnApplicationPause, to every active behaviour.
        /// </summary>
        public static void SendToAll(string iMessage, params object[] iArguments)
        {
            foreach (MonoBehaviour theBehaviour in ActiveComponents<MonoBehaviour>())
            {
                if (theBehaviour.awoken)
                    Send(theBehaviour, iMessage, iArguments);
            }
        }

        internal static void Notify(GameObject iObject, string iMessage)
        {
            foreach (MonoBehaviour theBehaviour in iObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (theBehaviour.awoken)
                    Send(theBehaviour, iMessage);
            }
            foreach (Transform theChild in iObject.transform.children.ToList())
            {
                if (theChild.gameObject.activeSelf)
                    Notify(theChild.gameObject, iMessage);
            }
        }

        internal static void Step(Routine iRoutine)
        {
            routines.Remove(iRoutine);
            // A routine whose object is only deactivated keeps running here; Unity stops an
            // object's coroutines when it is deactivated.
            if (iRoutine.owner.gameObject.destroyed || !iRoutine.body.MoveNext())
                return;
            WaitForSeconds theWait = iRoutine.body.Current as WaitForSeconds;
            iRoutine.resumeTime = time + (theWait == null ? 0 : theWait.seconds);
            routines.Add(iRoutine);
        }

        private static List<T> ActiveComponents<T>()
        {
            return objects.Where(theObject => theObject.activeInHierarchy)
                .SelectMany(theObject => theObject.components.OfType<T>()).ToList();
        }

        private static void Send(MonoBehaviour iBehaviour, string iMessage, params object[] iArguments)
        {
            MethodInfo theMethod = iBehaviour.GetType().GetMethod(iMessage,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a message ends the whole frame here; Unity logs it and goes on
            // with the other behaviours.
            if (theMethod != null)
                theMethod.Invoke(iBehaviour, BindingFlags.DoNotWrapExceptions, null, iArguments, null);
        }

        /// <summary>
        /// OnTriggerEnter goes to the behaviours of both objects when two box colliders begin to
        /// overlap.
        /// </summary>
        private static void CheckTriggers()
        {
            List<BoxCollider> theColliders = ActiveComponents<BoxCollider>();
            HashSet<(BoxCollider, BoxCollider)> theOverlaps = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < theColliders.Count; i++)
            {
                for (int j = i + 1; j < theColliders.Count; j++)
                {
                    // Any two box colliders count here; Unity sends OnTriggerEnter only if one is
                    // a trigger and one has a Rigidbody.
                    if (Overlap(theColliders[i], theColliders[j]))
                        theOverlaps.Add((theColliders[i], theColliders[j]));
                }
            }
            foreach ((BoxCollider, BoxCollider) thePair in theOverlaps.Where(thePair => !overlaps.Contains(thePair)).ToList())
            {
                SendTrigger(thePair.Item1, thePair.Item2);
                SendTrigger(thePair.Item2, thePair.Item1);
            }
            overlaps = theOverlaps;
        }

        private static void SendTrigger(Collider iReceiver, Collider iOther)
        {
            foreach (MonoBehaviour theBehaviour in iReceiver.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (theBehaviour.started && theBehaviour.gameObject.activeInHierarchy)
                    Send(theBehaviour, "OnTriggerEnter", iOther);
            }
        }

        private static bool Overlap(BoxCollider iFirst, BoxCollider iSecond)
        {
            Vector3 theFirst = iFirst.transform.position + iFirst.center;
            Vector3 theSecond = iSecond.transform.position + iSecond.center;
            // Only x and y are tested, without rotation or scale; Unity tests boxes in three
            // dimensions with both.
            return System.Math.Abs(theFirst.x - theSecond.x) * 2 < iFirst.size.x + iSecond.size.x
                && System.Math.Abs(theFirst.y - theSecond.y) * 2 < iFirst.size.y + iSecond.size.y;
        }

        private static void Remove(GameObject iObject)
        {
            // No OnDisable or OnDestroy is sent to removed behaviours here, unlike Unity.
            iObject.destroyed = true;
            objects.Remove(iObject);
            iObject.transform.parent = null;
            foreach (Transform theChild in iObject.transform.children.ToList())
            {
                Remove(theChild.gameObject);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float iSeconds)
        {
            seconds = iSeconds;
        }
    }
}
