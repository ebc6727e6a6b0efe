using UnityEngine;

namespace telriRaFramework.Manager
{
	/// <summary>
	/// Plays the background music, looped, and the sound effects. Made on first use and kept across
	/// level loads.
	/// </summary>
	public class ZZSoundManager : MonoBehaviour
	{
		static ZZSoundManager instance;

		AudioSource bgm;
		AudioSource effect;

		public static ZZSoundManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject obj = new GameObject("ZZSoundManager");
					DontDestroyOnLoad(obj);
					instance = obj.AddComponent<ZZSoundManager>();
				}
				return instance;
			}
		}

		void Awake()
		{
			bgm = gameObject.AddComponent<AudioSource>();
			bgm.loop = true;
			effect = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>The music already playing is not restarted.</summary>
		public void PlayBGM(string _name)
		{
			if (bgm.isPlaying && bgm.clip.name == _name)
				return;
			bgm.clip = Resources.Load<AudioClip>(_name);
			bgm.Play();
		}

		public void PlayEffect(string _name)
		{
			effect.PlayOneShot(Resources.Load<AudioClip>(_name));
		}
	}
}
