/*
 * Wraps HOTween.To. AlphaTo tweens a ZZGUIModifierAlpha's Alpha field linearly to an absolute
 * value after a delay. MoveTo tweens a transform's localPosition with the given ease, loop count,
 * loop type and relative flag.
 */
using UnityEngine;
using telriRaFramework.GUI;
using Holoville.HOTween;

namespace telriRaFramework.Util
{
	public static class ZZTweener
	{
		public static Tweener AlphaTo(ZZGUIModifierAlpha _alpha, float _duration, float _to, float _delay)
		{
			return HOTween.To(_alpha, _duration, new TweenParms().Prop("Alpha", _to, false).Ease(EaseType.Linear).Delay(_delay));
		}

		public static Tweener MoveTo(Transform _transform, float _duration, Vector3 _to, float _delay, bool _relative, EaseType _ease, int _loops, LoopType _loopType)
		{
			return HOTween.To(_transform, _duration, new TweenParms().Prop("localPosition", _to, _relative).Ease(_ease).Delay(_delay).Loops(_loops, _loopType));
		}
	}
}
