using UnityEngine;

namespace telriRaFramework.GUI
{
	/// <summary>The alpha of the object's art; tweens change it by its name, "Alpha".</summary>
	public class ZZGUIModifierAlpha : MonoBehaviour
	{
		public float Alpha = 1f;
	}
}
