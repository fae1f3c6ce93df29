/*
 * Static helpers for angles between vectors or positions, and for saving or loading
 * MissionManagerScript.instance.user as JSON in data.sav under Application.persistentDataPath.
 */
using UnityEngine;
using System.IO;

using UnityEngine.SceneManagement;

public class Util : MonoBehaviour
{
    public static float degreeBetweenVector( Vector3 fromVector, Vector3 toVector ){
        float degree = Vector3.Angle(fromVector, toVector);
        // The sign of the cross product's z picks the direction of rotation
        if (Vector3.Cross(fromVector, toVector).z > 0)
            degree = 360 - degree;
        
        return degree;
    }

    /// <summary>
    /// Atan2(dx, dy) measures clockwise from +y: B to the right of A gives 90, above gives 0, left
    /// gives −90.
    /// </summary>
    public static float degreeBetweenPosition( Vector3 positionA, Vector3 positionB ){
        float dx = positionB.x-positionA.x;
        float dy = positionB.y-positionA.y;

        return Mathf.Rad2Deg * Mathf.Atan2(dx, dy);
    }

    public static void save()
    {
        File.WriteAllText(Application.persistentDataPath + "/data.sav", JsonUtility.ToJson(MissionManagerScript.instance.user));
    }

    /// <summary>
    /// A missing file, or an ArgumentException while parsing, leaves the user unchanged.
    /// </summary>
    public static void load()
    {
        if ( File.Exists( Application.persistentDataPath + "/data.sav" ) )
        {
            var json = File.ReadAllText(Application.persistentDataPath + "/data.sav");
            try
            {
                MissionManagerScript.instance.user = JsonUtility.FromJson<User>(json);
            }
            catch (System.ArgumentException)
            {
            }
        }
    }
}
