using UnityEngine;

namespace telriRaFramework.Util
{
	public static class ZZExt_Transform
	{
		/// <summary>The first descendant of that name, searched depth first; null when none.</summary>
		public static Transform FindChildWithName(Transform _parent, string _name)
		{
			foreach (Transform child in _parent)
			{
				Transform found = child.gameObject.name == _name ? child : FindChildWithName(child, _name);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
