using UnityEngine;

/// <summary>
/// Base of the game's manager objects. GetInstance takes the instance already in the scene or, if
/// there is none, creates a GameObject named after T holding the component, and keeps it across
/// scene loads. Once its object is destroyed the instance is dropped, so the next GetInstance finds
/// or creates a fresh one.
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T GetInstance()
    {
        if (GetInstanceWithoutCreate() == null)
        {
            GameObject go = new GameObject(typeof(T).Name);
            mInstance = go.AddComponent<T>();
            DontDestroyOnLoad(go);
        }
        return mInstance;
    }

    /// <summary>
    /// The instance in the scene, or null when there is none; never creates one.
    /// </summary>
    public static T GetInstanceWithoutCreate()
    {
        if (mInstance == null)
        {
            mInstance = FindObjectOfType<T>();
        }
        return mInstance;
    }

    public static bool HasInstance()
    {
        return GetInstanceWithoutCreate() != null;
    }
}
