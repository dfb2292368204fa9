/*
 * Static helpers that keep no state of their own. They cover scene geometry (renderer bounds,
 * navmesh sampling, closest or farthest target, signed angles, flat distance), 3D audio sources
 * created under an object, array shuffling and chunking, angle clamping, and time and money
 * strings.
 */
using UnityEngine;
using System.Linq;
using System;

public class Utils : MonoBehaviour {

    /// <summary>
    /// Get bounds from all childrens of parentObject
    /// </summary>
    public static Bounds GetBoundsByParent(GameObject parentObject)
    {
        // Uses two passes. The first averages the bounds centers of direct children that have a
        // Renderer. The second grows a zero-size box at that average to enclose every such
        // renderer. The average lies inside those boxes, so the starting point never widens the
        // result.
        Vector3 center = Vector3.zero;
        int childWithNoRenderer = 0;
        foreach (Transform child in parentObject.transform)
        {
            if (child.gameObject.GetComponent<Renderer>())
            {
                center += child.gameObject.GetComponent<Renderer>().bounds.center;
            }
            else childWithNoRenderer++;
        }
        center /= (parentObject.transform.childCount - childWithNoRenderer); //center is average center of children
        Bounds bounds = new Bounds(center, Vector3.zero);

        foreach (Transform child in parentObject.transform)
        {
            if (child.gameObject.GetComponent<Renderer>()) bounds.Encapsulate(child.gameObject.GetComponent<Renderer>().bounds);
        }
        return bounds;
    }

    /// <summary>
    /// Init new AudioSource, after init if playNow is false create object to play it later with audioSource.Play()
    /// </summary>
    /// <param name="destroyAfterFinished">if true destroy gameobject after audiosource has been played, pass only if playNow is true</param>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool playOnAwake, bool destroyAfterFinished)
    {
        GameObject audioObject = new GameObject(audioName);
        audioObject.transform.position = go.transform.position;
        audioObject.transform.rotation = go.transform.rotation;
        audioObject.transform.parent = go.transform;
        AudioSource audioSource = audioObject.AddComponent<AudioSource>();
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.volume = volume;
        audioSource.clip = audioClip;
        audioSource.loop = loop;
        audioSource.playOnAwake = playOnAwake;
        // A spatial blend of 1 makes the source fully 3D, so minDistance and maxDistance set how
        // the volume falls off around the parent.
        audioSource.spatialBlend = 1f;
        if (playNow) audioSource.Play();
        if (destroyAfterFinished)
        {
            // With a clip, the object is removed after clip.length seconds; without one, at the
            // end of the frame. The returned source is only valid until then.
            if (audioClip)
                Destroy(audioObject, audioClip.length);
            else
                Destroy(audioObject);
        }
        audioObject.transform.SetParent(go.transform, false);
        return audioSource;
    }

    /// <summary>
    /// Return a navmesh point on a random zone around
    /// </summary>
    public static Vector3 GetNavmeshPoint(Transform point)
    {
        // Random offset within a radius of 1 across x and z, on the ground plane.
        Vector2 offset = UnityEngine.Random.insideUnitCircle * 1f;
        Vector3 pointOnNav = new Vector3(offset.x, 0, offset.y);
        pointOnNav += point.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(pointOnNav, out hit, 1f, 1 << 0);
        return hit.position;
    }

    public static Transform GetClosestTransform(Transform currentTransform, Transform[] enemies)
    {
        Transform bestTarget = null;
        // Compares squared distances, which avoids square roots. An empty array returns null, and
        // ties keep the earlier element because the test is strict.
        float closestDistanceSqr = Mathf.Infinity;
        var currentPosition = currentTransform.position;
        foreach (var potentialTarget in enemies)
        {
            var directionToTarget = potentialTarget.position - currentPosition;
            var dSqrToTarget = directionToTarget.sqrMagnitude;
            if (dSqrToTarget < closestDistanceSqr)
            {
                closestDistanceSqr = dSqrToTarget;
                bestTarget = potentialTarget;
            }
        }
        return bestTarget;
    }

    /// <summary>
    /// Returns the element farthest from currentTransform by squared distance. A target at exactly
    /// the same position is never picked, because the running maximum starts at 0.
    /// </summary>
    public static Transform GetNearestTransform(Transform currentTransform, Transform[] enemies)
    {
        Transform bestTarget = null;
        float furthestDistanceSqr = 0;
        var currentPosition = currentTransform.position;
        foreach (var potentialTarget in enemies)
        {
            var directionToTarget = potentialTarget.position - currentPosition;
            var dSqrToTarget = directionToTarget.sqrMagnitude;
            if (dSqrToTarget > furthestDistanceSqr)
            {
                furthestDistanceSqr = dSqrToTarget;
                bestTarget = potentialTarget;
            }
        }
        return bestTarget;
    }

    public static float AngleBetweenVector2(Vector3 a, Vector3 b)
    {
        var angle = Vector3.Angle(a, b);
        // The sign of the cross product's y component gives the turn direction about the vertical
        // axis. Mathf.Sign returns 1 for 0, so parallel vectors come back positive.
        return angle * Mathf.Sign(Vector3.Cross(a, b).y);
    }

    public static T[] Shuffle<T>(T[] deck) 
    {
        System.Random rnd = new System.Random();
        return deck.OrderBy(x => rnd.Next()).ToArray();
    }

    public static float GetDistance2D(Vector3 a, Vector3 b)
    {
        return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
    }

    public static T[][] Split<T>(T[] array, int size = 10)
    {
        // Integer division of each index by size picks the chunk: 25 elements with size 10 give
        // arrays of 10, 10 and 5, in order.
        return array
            .Select((s, i) => new { Value = s, Index = i })
            .GroupBy(x => x.Index / size)
            .Select(grp => grp.Select(x => x.Value).ToArray())
            .ToArray();
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Each value is brought into (-180, 180] before clamping, so all three compare on the same
        // scale. For example, angle 350 with limits -30 and 30 becomes -10 and stays unclamped.
        angle = NormalizeAngle(angle);
        if (angle > 180) angle -= 360;
        else if (angle < -180) angle += 360;
        min = NormalizeAngle(min);
        if (min > 180) min -= 360;
        else if (min < -180) min += 360;
        max = NormalizeAngle(max);
        if (max > 180) max -= 360;
        else if (max < -180) max += 360;
        return Mathf.Clamp(angle, min, max);
    }
    public static float NormalizeAngle(float angle)
    {
        while (angle > 360)
            angle -= 360;
        while (angle < 0)
            angle += 360;
        return angle;
    }

    /// <summary>
    /// return time in string from float 999 (mm:ss:ms)
    /// </summary>
    public static string FormatTime(float time, bool isShort = true)
    {
        // For 125.5 seconds, minutes is 2 and seconds is 5, giving 02:05 in the short form and
        // 02:05:500 in the long one.
        float minutes = Mathf.Floor(time / 60);
        float seconds = Mathf.Floor(time - minutes * 60);
        if (isShort) return string.Format("{0:00}:{1:00}", minutes, seconds);
        float milliSeconds = time - Mathf.Floor(time);
        milliSeconds = Mathf.Floor(milliSeconds * 1000);
        return string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliSeconds);
    }

    public static string FormatMoney(float money)
    {
        // The concatenation formats with the current culture, so 3.456 gives 3.46$, but the
        // decimal separator can differ.
        return Math.Round(money, 2) + "$";
    }

}
