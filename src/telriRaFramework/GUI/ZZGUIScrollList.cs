using UnityEngine;

namespace telriRaFramework.GUI
{
	/// <summary>A row of items, each placed ItemSpacing after the one before.</summary>
	public class ZZGUIScrollList : MonoBehaviour
	{
		public float ItemSpacing = 60f;

		public void AddItem(GameObject _item)
		{
			_item.transform.parent = transform;
			_item.transform.localPosition = new Vector3((transform.childCount - 1) * ItemSpacing, 0, 0);
		}
	}
}
