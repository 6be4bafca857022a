// The start: the Unity host's part, a frame of 0.1 s per line of standard input (README names the words).
using System;
using UnityEngine;

int frame = 0;
// The lambda reads frame when it prints, so each line carries the current frame number.
Host.Print = line => Console.WriteLine(frame + " " + line);
var game = new Game();
// An optional first argument stores the Weapon preference before any frame runs.
if (args.Length > 0)
	PlayerPrefs.SetInt("Weapon", int.Parse(args[0]));
// Null entries make the first frame print every part.
var last = new string[3];
string line;
while ((line = Console.ReadLine()) != null)
{
	frame++;
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Words with arguments consume them with ++i, so "click 960 560" takes the next two words. A
	// missing or non-numeric argument throws.
	for (int i = 0; i < words.Length; i++)
		switch (words[i])
		{
			case "F": Host.held.Add(KeyCode.F); break;
			case "Escape": Host.pressed.Add(KeyCode.Escape); break;
			case "click": Host.click = new Vector2(float.Parse(words[++i]), float.Parse(words[++i])); break;
			case "touch": Host.touches.Add(new Touch { position = new Vector2(float.Parse(words[++i]), float.Parse(words[++i])), phase = Enum.Parse<TouchPhase>(words[++i]) }); break;
			case "hp": game.player.Hp = int.Parse(words[++i]); break;
			case "score": game.gameManager.AddScore(int.Parse(words[++i])); break;
			case "message": game.gameUI.ShowMessage(words[++i], float.Parse(words[++i])); break;
			case "stun": game.look.Stun(float.Parse(words[++i])); break;
			default: Console.Error.WriteLine("unknown word skipped: " + words[i]); break;
		}
	Host.Frame(0.1f);
	// Only the parts that differ from the previous frame are printed. The draw list is joined into
	// one string so it is compared as a whole.
	string[] now = { string.Join("\n", Host.drawn), "robot Hp " + game.robot.Hp, "camera " + game.look.transform.localEulerAngles };
	for (int k = 0; k < now.Length; k++)
		if (now[k] != last[k])
			foreach (var text in (last[k] = now[k]).Split('\n'))
				Host.Print(text);
}
