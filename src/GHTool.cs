using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Helpers shared by the game's scripts: values read from MiniJSON2 dictionaries, and shaking an
/// object.
/// </summary>
public class GHTool : MonoBehaviour
{
    /// <summary>
    /// MiniJSON2 gives whole numbers as long.
    /// </summary>
    public static int GetIntFromDict(string iKey, Dictionary<string, object> iDict)
    {
        return Convert.ToInt32(iDict[iKey]);
    }

    public static bool GetBoolFromDict(string iKey, Dictionary<string, object> iDict)
    {
        return Convert.ToBoolean(iDict[iKey]);
    }

    /// <summary>
    /// After iDelay, moves the object by a random offset within iAmount every iInterval for
    /// iDuration, then puts it back. The shake runs on a GHTool on the object itself.
    /// </summary>
    public static void Shake(GameObject iObject, Vector3 iAmount, float iInterval, float iDuration, float iDelay)
    {
        GHTool theTool = iObject.GetComponent<GHTool>();
        if (theTool == null)
        {
            theTool = iObject.AddComponent<GHTool>();
        }
        theTool.StartCoroutine(ShakeRoutine(iObject.transform, iAmount, iInterval, iDuration, iDelay));
    }

    static IEnumerator ShakeRoutine(Transform iTransform, Vector3 iAmount, float iInterval, float iDuration, float iDelay)
    {
        if (iDelay > 0)
        {
            yield return new WaitForSeconds(iDelay);
        }
        Vector3 theStartPosition = iTransform.position;
        for (float theTime = 0; theTime < iDuration; theTime += iInterval)
        {
            iTransform.position = theStartPosition + new Vector3(UnityEngine.Random.Range(-iAmount.x, iAmount.x),
                UnityEngine.Random.Range(-iAmount.y, iAmount.y), UnityEngine.Random.Range(-iAmount.z, iAmount.z));
            yield return new WaitForSeconds(iInterval);
        }
        iTransform.position = theStartPosition;
    }
}
