using UnityEngine;

/// <summary>
/// The T in the scene, or a new GameObject named after T when there is none; kept once found.
/// </summary>
public static class SingletonPrefab<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!instance) instance = Object.FindObjectOfType<T>();
            if (!instance) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}
