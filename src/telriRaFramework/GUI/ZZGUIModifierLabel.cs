/*
 * Text and tint of a label; the tint is white unless set.
 */
using UnityEngine;

namespace telriRaFramework.GUI
{
	public class ZZGUIModifierLabel : MonoBehaviour
	{
		public string Text;
		public Color Color = Color.white;
	}
}
