/*
 * Fills name-keyed tables of a view's descendants once, when Awake walks the whole subtree depth
 * first. guiObjects holds every descendant. Each other table holds only the objects that carry its
 * GUI component, so a lookup there finds nothing for an object without that component.
 */
using UnityEngine;
using System.Collections.Generic;
using telriRaFramework.GUI;

namespace telriRaFramework.View
{
	/// <summary>
	/// A view that receives the scene's messages. Its children, inactive ones included, are found
	/// by name at Awake.
	/// </summary>
	public class ZZViewReceiverPanel : MonoBehaviour
	{
		protected Dictionary<string, GameObject> guiObjects = new Dictionary<string, GameObject>();
		protected Dictionary<string, ZZGUIModifierSprite> sprites = new Dictionary<string, ZZGUIModifierSprite>();
		protected Dictionary<string, ZZGUIModifierLabel> labels = new Dictionary<string, ZZGUIModifierLabel>();
		protected Dictionary<string, ZZGUIModifierAlpha> alphas = new Dictionary<string, ZZGUIModifierAlpha>();
		protected Dictionary<string, ZZGUIScrollList> scrollLists = new Dictionary<string, ZZGUIScrollList>();
		protected Dictionary<string, ZZGUISpriteAnimator> spriteAnimators = new Dictionary<string, ZZGUISpriteAnimator>();

		void Awake()
		{
			Collect(transform);
		}

		void Collect(Transform _parent)
		{
			foreach (Transform child in _parent)
			{
				string name = child.gameObject.name;
				// Names are the keys, so when two descendants share a name, the one met later in
				// the walk wins. Objects added after Awake are never listed.
				guiObjects[name] = child.gameObject;
				Add(sprites, name, child.GetComponent<ZZGUIModifierSprite>());
				Add(labels, name, child.GetComponent<ZZGUIModifierLabel>());
				Add(alphas, name, child.GetComponent<ZZGUIModifierAlpha>());
				Add(scrollLists, name, child.GetComponent<ZZGUIScrollList>());
				Add(spriteAnimators, name, child.GetComponent<ZZGUISpriteAnimator>());
				// Recursing after the current child's entries are stored puts each parent before
				// its children in the walk.
				Collect(child);
			}
		}

		static void Add<T>(Dictionary<string, T> _table, string _name, T _modifier) where T : Component
		{
			if (_modifier != null)
				_table[_name] = _modifier;
		}
	}
}
