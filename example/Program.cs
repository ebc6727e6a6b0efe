using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using telriRaFramework.GUI;
using telriRaFramework.Scene;

/// <summary>
/// The start: plays Unity's part as host. Usage: [--debug] STEP... A STEP that names a level loads
/// it; OnClick...[:N] sends that message to the scene, while its touch is on; any other STEP is
/// broadcast to the views. After each step, 8 s of game time run and the screen is printed.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Levels.Register(args.Contains("--debug"));
		foreach (string step in args.Where(arg => arg != "--debug"))
		{
			Step(step);
			Host.Run(8);
			PrintScreen();
		}
	}

	static void Step(string step)
	{
		if (Levels.Names.Contains(step))
		{
			Application.LoadLevel(step);
			return;
		}
		ZZScene scene = UnityEngine.Object.FindObjectsOfType<ZZScene>().FirstOrDefault();
		string[] click = step.Split(':');
		if (scene == null)
			Console.WriteLine("no scene here for " + step);
		else if (!step.StartsWith("OnClick"))
			scene.BroadCastViewMessage(step, new Hashtable());
		else if (!scene.TouchEnabled)
			Console.WriteLine("touch is off: " + step);
		else
			scene.gameObject.SendMessage(click[0], click.Length > 1 ? (object)int.Parse(click[1]) : null, SendMessageOptions.RequireReceiver);
	}

	static void PrintScreen()
	{
		Console.WriteLine("== " + Application.loadedLevelName);
		foreach (GameObject obj in Host.SceneObjects().Where(obj => obj.activeInHierarchy))
		{
			string line = obj.name;
			for (Transform parent = obj.transform.parent; parent != null; parent = parent.parent)
				line = "  " + line;
			ZZGUIModifierSprite sprite = obj.GetComponent<ZZGUIModifierSprite>();
			ZZGUIModifierLabel label = obj.GetComponent<ZZGUIModifierLabel>();
			ZZGUIModifierAlpha alpha = obj.GetComponent<ZZGUIModifierAlpha>();
			if (sprite != null && sprite.SpriteName != null)
				line += " sprite " + sprite.SpriteName;
			if (label != null && label.Text != null)
				line += " text \"" + label.Text + "\"";
			if (alpha != null)
				line += " alpha " + alpha.Alpha.ToString("0.##");
			Console.WriteLine(line);
		}
		ZZDP_Game game = ZZGlobalSingletonData<ZZDP_Game>.Instance;
		if (game.player != null)
			Console.WriteLine("player: gold {0}, crystal {1}, items [{2}], boosters [{3}], achievements [{4}]", game.player.Gold, game.player.Crystal,
				string.Join(" ", game.player.Items.Select(item => item.ResourceName + " x" + item.Count)),
				string.Join(" ", (game.player.BoosterInventory ?? new System.Collections.Generic.List<ZZDP_CardPack>()).Select(pack => pack.Name + " x" + pack.Count)),
				string.Join(" ", game.achievements.Achieved));
	}
}
