using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour (WebSocketImp), on a hidden object kept
/// across scenes.
/// </summary>
public static class Coroutiner
{
    private sealed class Host : MonoBehaviour
    {
    }

    private static Host s_host;

    public static Coroutine StartCoroutine(IEnumerator routine)
    {
        if (s_host == null)
        {
            GameObject go = new GameObject("Coroutiner");
            Object.DontDestroyOnLoad(go);
            s_host = go.AddComponent<Host>();
        }
        return s_host.StartCoroutine(routine);
    }
}
