// Stand-in for the Unity engine's services: time, keys, log, random numbers, resources, sound,
// colliders and the data path. Sound is printed, since there is no speaker here.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 1f / 60f;
    }

    public enum KeyCode
    {
        W
    }

    public static class Input
    {
        internal static string keyDown;

        public static bool GetKeyDown(string iName)
        {
            return iName == keyDown;
        }

        public static bool GetKeyDown(KeyCode iKey)
        {
            return GetKeyDown(iKey.ToString().ToLowerInvariant());
        }
    }

    public static class Debug
    {
        public static void Log(object iMessage)
        {
            Console.WriteLine(iMessage);
        }

        public static void LogError(object iMessage)
        {
            Console.WriteLine("Error: " + iMessage);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// A float from iMin to iMax, both included.
        /// </summary>
        public static float Range(float iMin, float iMax)
        {
            return iMin + (float)generator.NextDouble() * (iMax - iMin);
        }

        /// <summary>
        /// An int from iMin up to, but not including, iMax.
        /// </summary>
        public static int Range(int iMin, int iMax)
        {
            return generator.Next(iMin, iMax);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string iText)
        {
            text = iText;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/iPath.txt beside the program as a TextAsset, or gives null.
        /// </summary>
        public static Object Load(string iPath, Type iType)
        {
            string theFile = Path.Combine(AppContext.BaseDirectory, "Resources", iPath + ".txt");
            return File.Exists(theFile) ? new TextAsset(File.ReadAllText(theFile)) : null;
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistentData")).FullName; }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip iClip)
        {
            Console.WriteLine(name + ": plays " + iClip.name);
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size;
    }
}
