using UnityEngine;
using System.Collections;
using System.Linq;
using telriRaFramework.View;

namespace telriRaFramework.Scene
{
	/// <summary>
	/// The script of a level. The latest one awake is the Instance, and its touch input starts on.
	/// </summary>
	public class ZZScene : MonoBehaviour
	{
		public static ZZScene Instance;

		public bool TouchEnabled = true;

		void Awake()
		{
			Instance = this;
		}

		/// <summary>Sends the message to every active view; a view without the method ignores it.</summary>
		public void BroadCastViewMessage(string _message, Hashtable _param)
		{
			foreach (GameObject view in FindObjectsOfType<ZZViewReceiverPanel>().Select(panel => panel.gameObject).Distinct())
			{
				view.SendMessage(_message, _param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
