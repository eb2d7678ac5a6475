// Plays the game's scenes on the engine stand-in from a command file (or standard input), one
// command a line, as a player's presses and the time between them:
//   send METHOD [ARG]   call METHOD on every active MonoBehaviour that has it (a button, an event)
//   stick X Y           hold the joystick there until the next stick
//   jump                press "Jump" for the next frame
//   wait SECONDS        run that many seconds of frames, 60 a second
//   screen              print what the screen shows
//   # ...               a comment
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Engine.Load("Home");
TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
for (string line; !Engine.Quitted && (line = input.ReadLine()) != null;)
{
    string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#")) continue;
    Console.WriteLine("> " + line.Trim());
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words[0])
    {
        case "send":
            Engine.Send(words[1], words.Length < 3 ? null : int.TryParse(words[2], out int n) ? n : words[2]);
            break;
        case "stick":
            Engine.Stick(Number(1), Number(2));
            break;
        case "jump":
            Engine.Press("Jump");
            break;
        case "wait":
            Engine.Run(Number(1));
            break;
        case "screen":
            Engine.Frame(); // what the next frame shows
            Console.WriteLine(FormattableString.Invariant($"screen: {Engine.Scene}, time scale {Time.timeScale:0.##}"));
            foreach (GameObject ui in Engine.Objects.Where(g => g.activeInHierarchy && g.transform is RectTransform))
            {
                Text text = ui.GetComponent<Text>();
                Renderer renderer = ui.GetComponent<Renderer>();
                Console.WriteLine("  " + ui.name + (text == null ? "" : ": " + text.text.Replace("\n", " ")) + (renderer != null && !renderer.enabled ? " (not drawn)" : ""));
            }
            Camera shown = UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
            Console.WriteLine("  seen through " + (shown == null ? "no camera" : shown.name));
            GameObject player = Engine.Objects.FirstOrDefault(g => g.name == "Player");
            if (player != null) Console.WriteLine("  player at " + player.transform.position);
            break;
        default:
            Console.WriteLine("unknown command: " + words[0]);
            break;
    }
}
