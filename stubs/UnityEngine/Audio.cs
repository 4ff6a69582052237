// Stand-in for part of the Unity engine: audio clips and sources (nothing is heard; a source knows whether it plays).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal AudioClip() { }
	}

	public class AudioBehaviour : Behaviour { }

	public sealed class AudioSource : AudioBehaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		[SerializeField] float m_Volume = 1f;
		bool m_Playing;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		bool CanPlay { get { return enabled && gameObject.activeInHierarchy; } }

		/// True from Play until Stop or Pause; a source that is disabled or on an inactive object stops.
		public bool isPlaying
		{
			get
			{
				if (m_Playing && !CanPlay) m_Playing = false;
				return m_Playing;
			}
		}

		/// Plays the clip from the start; as in Unity, nothing plays without a clip or while disabled.
		public void Play()
		{
			if (m_Clip != null && CanPlay) m_Playing = true;
		}

		/// A one-shot leaves the source's own clip and state as they are.
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public void Stop() { m_Playing = false; }

		public void Pause() { m_Playing = false; }
	}
}
