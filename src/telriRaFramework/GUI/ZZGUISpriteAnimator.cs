using UnityEngine;

namespace telriRaFramework.GUI
{
	/// <summary>Plays a clip of sprite frames; Clip is the one last played.</summary>
	public class ZZGUISpriteAnimator : MonoBehaviour
	{
		public string Clip;

		public void Play(string _clip)
		{
			Clip = _clip;
		}
	}
}
