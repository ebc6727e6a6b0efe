/*
 * Names the sprite an object draws; it is null until set.
 */
using UnityEngine;

namespace telriRaFramework.GUI
{
	public class ZZGUIModifierSprite : MonoBehaviour
	{
		public string SpriteName;
	}
}
