// Plays the engine's part, and no more, so that the game's scripts start and can be played from typed commands:
// builds a level's scene, runs one frame a command and prints it.
using System;
using System.Linq;
using UnityEngine;

public static class Example
{
	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? int.Parse(args[0]) : 1);
		string line;
		while ((line = Console.ReadLine()) != null && Frame(line)) { }
	}

	// Builds the scene of a level, its art and sounds blank placeholders with names, and starts its behaviours.
	public static void Load(int level)
	{
		GameObject.scene.Clear();
		GUI.drawn.Clear();
		Application.loadedLevel = level;
		Add<PlayerController>("Player");
		Add<MyAdvertisment>("AdObj");
		Add<Bomb>("Bomb");
		Add<ButtonScript>("Button");
		if (level <= 25)
		{
			Add<Finish>("Finish");
			Add<BombKillScript>("KillBomb");
		}
		else
		{
			Add<FinishCristmas>("Finish2");
			Add<B2ombKillScript>("KillBomb");
		}
		Send("Start");
	}

	static void Add<T>(string name) where T : MonoBehaviour, new()
	{
		var behaviour = new GameObject(name).AddComponent<T>();
		foreach (var field in typeof(T).GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(behaviour, new AudioClip { name = field.Name.Replace("Clip", "") });
			else if (field.FieldType == typeof(Texture))
				field.SetValue(behaviour, new Texture { name = "pause" });
			else if (field.FieldType == typeof(Texture[]))
				field.SetValue(behaviour, Enumerable.Range(0, 10).Select(n => new Texture { name = n + " stars" }).ToArray());
	}

	static void Send(string message, object value = null)
	{
		foreach (var o in GameObject.scene.ToArray())
			o.SendMessage(message, value);
	}

	// Carries out one command, runs one frame and prints it; false once the menu, which has no script here, is loaded.
	public static bool Frame(string line)
	{
		var words = line.Split(' ', 2);
		var player = GameObject.Find("Player");
		switch (words[0])
		{
			case "score": player.GetComponent<PlayerController>().score = int.Parse(words[1]); break;
			case "touch": GameObject.Find(words[1]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player }); break;
			case "click": GUI.click = words[1]; break;
			case "escape": Input.keyUp = KeyCode.Escape; break;
		}
		Send("Update");
		for (int pass = 0; pass < 2; pass++)
		{
			GUI.drawn.Clear();
			Send("OnGUI");
		}
		Print();
		if (!Application.EndFrame())
			return true;
		if (Application.loadedLevel == 0)
		{
			Console.WriteLine("level 0: the menu");
			return false;
		}
		Load(Application.loadedLevel);
		Print();
		return true;
	}

	static void Print()
	{
		var objects = GameObject.scene;
		Console.WriteLine($"level {Application.loadedLevel} | time {Time.timeScale} | score {GameObject.Find("Player").GetComponent<PlayerController>().score}"
			+ $" | ad {(GameObject.Find("AdObj").GetComponent<MyAdvertisment>().shown ? "shown" : "hidden")}"
			+ $" | sounds: {string.Join(", ", objects.SelectMany(o => o.audio.played).Select(c => c.name))}"
			+ $" | off: {string.Join(", ", objects.Where(o => !o.renderer.enabled).Select(o => o.name))}"
			+ $" | colours: {string.Join(", ", objects.Where(o => o.renderer.material.color != null).Select(o => o.name + " " + o.renderer.material.color))}"
			+ $" | button {(GameObject.Find("Button").GetComponent<ButtonScript>().pushed ? "pushed" : "up")}");
		Console.WriteLine("  drew: " + string.Join("; ", GUI.drawn).Replace("\n", ""));
		Console.WriteLine($"  saved: levelProgress {PlayerPrefs.GetString("levelProgress")} | levelProgress2 {PlayerPrefs.GetString("levelProgress2")}");
	}
}
