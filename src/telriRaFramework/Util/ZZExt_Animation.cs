using UnityEngine;
using System;
using System.Collections;

namespace telriRaFramework.Util
{
	public static class ZZExt_Animation
	{
		/// <summary>A coroutine: plays the clip, waits for it to end, then calls _onComplete.</summary>
		public static IEnumerator Play(this Animation _animation, string _clip, bool _useTimeScale, Action _onComplete)
		{
			_animation.Play(_clip);
			do
			{
				yield return null;
			} while (_animation.IsPlaying(_clip));
			if (_onComplete != null)
				_onComplete();
		}
	}
}
