using UnityEngine;

/// <summary>On the level's "Debug" object: with debug mode on, the scene starts the debug battle.</summary>
public class Debug_Battle : MonoBehaviour
{
	public bool isDebugModeOn;
}
