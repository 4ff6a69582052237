/*
 * Generic MonoBehaviour singleton base. Instance finds or creates one T that persists across scene
 * loads, and Awake destroys the GameObject of any later duplicate.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                // An existing object in the loaded scenes is preferred over creating a new one.
                s_Instance = FindObjectOfType(typeof(T)) as T;

                if (s_Instance == null)
                {
                    GameObject root = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(root);
                    s_Instance = root.AddComponent(typeof(T)) as T;
                }
                else
                {
                    DontDestroyOnLoad(s_Instance.gameObject);
                }
            }
            return s_Instance;
        }
    }

    protected virtual void Awake()
    {
        if (!Application.isPlaying)
            return;

        if (s_Instance == null)
        {
            s_Instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != s_Instance)
        {
            // Destroys the whole GameObject, not just this component, so other components on a
            // duplicate are removed too.
            Destroy(gameObject);
        }
    }

}
