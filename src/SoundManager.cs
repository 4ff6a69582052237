/*
 * Scene-wide sound player that keeps one child GameObject per named sound, each holding an
 * AudioSource. Start configures those children from the serialized Sound list. Reusing a child of
 * the same name if present, otherwise creating one. Callers reach it through the lazily cached
 * Instance and play, stop or set volume by the child's name, so names in the list must match the
 * names passed to these methods.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Finds the first SoundManager in the scene on first access and caches it; yields
                // null if none exists.
                _instance = FindObjectOfType<SoundManager>();
            }
            return _instance;
        }
    }

    public void PlayRandomSound(string name)
    {
    }

    public void PlaySoundAt(string name, Transform tr, bool value = true)
    {
        Transform childObject = null;
        // The loop does not stop early, so if several children share the name, the last one is
        // used.
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).name == name)
            {
                childObject = tr.GetChild(i);
            }
        }
        if (childObject != null)
        {
            PlaySound(name, childObject, value);
        } else
        {
            Debug.LogWarning("Cant find object");
        }
    }

    public void PlaySound(string name, bool play = true)
    {
        // Find searches direct children only.
        Transform tr = transform.Find(name);

        // Both the child and its AudioSource must exist before playback is attempted.
        if (tr && tr.GetComponent<AudioSource>())
        {
            PlaySound(name, tr, play);
        }
        else Debug.LogWarning("Cant find object");
    }

    public void PlaySound(string name, Transform tr, bool play = true)
    {
        if (play)
        {
            tr.GetComponent<AudioSource>().Play();
        }
        else
        {
            tr.GetComponent<AudioSource>().Stop();
        }
    }

    public void SetVolume(string name, float value)
    {
        Transform tr = transform.Find(name);
        if (tr)
        {
            tr.GetComponent<AudioSource>().volume = value;
        }
        else Debug.LogWarning("Cant find object");
    }

    [System.Serializable]
    private class Sound
    {
        public string name;
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Percentage scale; Start multiplies by 0.01, so 100 gives AudioSource volume 1 and 50
        /// gives 0.5.
        /// </summary>
        public float volume = 100;

    }

    [SerializeField]
    private Sound[] clips;



    void Start()
    {
        for (int i = 0; i < clips.Length; i++)
        {
            GameObject go;
            Transform tr = transform.Find(clips[i].name);
            if (tr)
            {
                go = tr.gameObject;
            }
            else
            {
                go = new GameObject(clips[i].name);
                go.transform.SetParent(transform);
                go.AddComponent<AudioSource>();

            }
            go.GetComponent<AudioSource>().volume = clips[i].volume * 0.01f;
            go.GetComponent<AudioSource>().clip = clips[i].clip;
            go.GetComponent<AudioSource>().loop = clips[i].loop;

          
        }
    }
}
