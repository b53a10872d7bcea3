// The start: builds a level from the scripts in src/ on the stand-in engine and runs it on typed
// input, one line at a time: FRAMES [KEY or BUTTON ...] [mouse X Y].
using System;
using System.Collections.Generic;
using UnityEngine;

if (args.Length != 1 || (args[0] != "Level1" && args[0] != "Boss"))
{
	Console.Error.WriteLine("usage: dotnet run --project example -- Level1|Boss < input.txt");
	return 2;
}
Levels.Load(args[0]);
string line;
while ((line = Console.ReadLine()) != null)
{
	if (line.Trim() == "" || line.TrimStart().StartsWith("#"))
		continue;
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	List<string> names = new List<string>();
	Vector3 mouse = Input.mousePosition;
	bool ok = int.TryParse(words[0], out int frames) && frames > 0;
	for (int i = 1; ok && i < words.Length; i++)
	{
		if (words[i] == "mouse")
			ok = i + 2 < words.Length && float.TryParse(words[++i], out mouse.x) && float.TryParse(words[++i], out mouse.y);
		else
		{
			ok = Enum.TryParse(words[i], out KeyCode _) || words[i] is "Fire1" or "Fire2" or "Jump";
			names.Add(words[i]);
		}
	}
	if (!ok)
	{
		Console.Error.WriteLine("cannot read: " + line);
		continue;
	}
	Input.mousePosition = mouse;
	Input.Hold(names.ToArray());
	for (int i = 0; i < frames; i++)
		Engine.Frame();
	Input.Hold();
	Report();
}
return 0;

static void Report()
{
	GameObject player = GameObject.FindGameObjectWithTag("Player");
	PlayerAttack attack = player.GetComponent<PlayerAttack>();
	Console.WriteLine($"player health {player.GetComponent<PlayerHealth>().health} at {player.transform.position}"
		+ $", powers {attack.leftPower.text} / {attack.rightPower.text}, camera at {Camera.main.transform.position}");
	foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
	{
		int? health = b switch
		{
			EnemyHealth h => h.health,
			BossHealth h => h.health,
			BossObjectiveHealth h => h.health,
			Health h => h.health,
			_ => null
		};
		Vector3 screen = Camera.main.WorldToScreenPoint(b.transform.position);
		if (health != null)
			Console.WriteLine($"  {b.gameObject.name} health {health} at {b.transform.position} screen ({screen.x:F0}, {screen.y:F0})");
	}
}
