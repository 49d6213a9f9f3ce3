// The start: a console host that plays Unity's part. It loads the launch scene, then reads commands from standard
// input, one a line: wait S, tap, click NAME, show, quit (end of input quits too).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine("commands: wait S | tap | click NAME | show | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "wait":
                    float seconds;
                    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) EngineHost.Run(seconds);
                    else Console.WriteLine("usage: wait SECONDS");
                    break;
                case "tap":
                    EngineHost.Tap();
                    break;
                case "click":
                    if (words.Length < 2 || !EngineHost.Click(words[1])) Console.WriteLine("no active button named " + (words.Length < 2 ? "" : words[1]));
                    break;
                case "show":
                    Console.Write(Screen());
                    break;
                case "quit":
                    EngineHost.Quit();
                    return;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        EngineHost.Quit();
    }

    /// <summary>What a player would see: the game's state, then every active text and button.</summary>
    public static string Screen()
    {
        var s = new System.Text.StringBuilder();
        var game = UnityEngine.Object.FindObjectOfType<Game>();
        if (game != null)
        {
            var saver = UnityEngine.Object.FindObjectOfType<StageSaver>();
            var stage = UnityEngine.Object.FindObjectOfType<StageController>();
            var aim = UnityEngine.Object.FindObjectOfType<Scope>().GetAim();
            s.AppendLine("status: " + game.GameStatus.Value);
            s.AppendLine("stage: " + saver.SavedCurrentStageID);
            s.AppendLine("unlocked: " + saver.SavedChallengeStageID);
            s.AppendLine("bullets: " + UnityEngine.Object.FindObjectOfType<Cartridge>().BulletNum);
            s.AppendLine("rifle: " + UnityEngine.Object.FindObjectOfType<RifleSaver>().SavedCurrentRifle);
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "aim: ({0:F2}, {1:F2})", aim.x, aim.y));
            if (stage.Target != null)
            {
                var pos = stage.Target.GetTargetPos();
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "target: {0} ({1:F2}, {2:F2})", stage.Target.name, pos.x, pos.y));
            }
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            s.AppendLine("text " + text.name + ": " + text.text);
        foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.enabled && b.interactable))
            s.AppendLine("button " + button.name);
        return s.ToString();
    }
}
