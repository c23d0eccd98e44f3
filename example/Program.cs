// The start: runs the game's scripts on the named scene, as Unity would, and plays the player's input
// read from standard input, one command a line:
//   tap X Y (screen pixels, from the bottom left)   key escape   wait SECONDS
// and the calls that the game's own play makes:
//   level N SCORE BONUS SECONDS (the level complete page opens)   beep   ad STATE
// The ads XML is asked of XML_URL and BACKUP_XML_URL from the environment, else of this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

string scene = args.Length > 0 ? args[0] : "menupage";
if (args.Length > 1)
    GameController.currentLevel = int.Parse(args[1]);
AdIDs.XML_URL = Environment.GetEnvironmentVariable("XML_URL") ?? "http://127.0.0.1:9/allcomman.xml";
AdIDs.BACKUP_XML_URL = Environment.GetEnvironmentVariable("BACKUP_XML_URL") ?? AdIDs.XML_URL;
Dictionary<GameObject, string> seen = new Dictionary<GameObject, string>();

Scenes.Launch(scene);
Scenes.Frame();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0)
        continue;
    Console.WriteLine("> " + line);
    switch (w[0])
    {
        case "tap":
            Scenes.Tap(Number(w[1]), Number(w[2]));
            break;
        case "key":
            Scenes.Key(Enum.Parse<KeyCode>(w[1], true));
            break;
        case "wait":
            Scenes.Wait(Number(w[1]));
            break;
        case "level":
            if (!levelcompleteScript.me)
            {
                Console.WriteLine("no level complete page in this scene");
                break;
            }
            GameController.currentLevel = int.Parse(w[1]);
            GameController.score = int.Parse(w[2]);
            GameController.bonusscore = int.Parse(w[3]);
            GameController.timer = int.Parse(w[4]);
            levelcompleteScript.me.showPage();
            break;
        case "beep":
            if (beepcontrol.obj)
                beepcontrol.obj.startBeepSound();
            break;
        case "ad":
            BribeviaAdsManager.Instance.ShowAd(Enum.Parse<GameState>(w[1], true));
            break;
        default:
            Console.WriteLine("commands: tap X Y, key escape, wait SECONDS, level N SCORE BONUS SECONDS, beep, ad STATE");
            break;
    }
    Show();
}

float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

// Prints what changed on screen since the last command: place, size and alpha of the textures,
// the texts, and the swing of a rotated object.
void Show()
{
    foreach (GameObject g in GameObject.all)
    {
        string now = Describe(g);
        if (seen.GetValueOrDefault(g) != now)
            Console.WriteLine("  " + g.name + ": " + (now ?? "hidden"));
        seen[g] = now;
    }
}

string Describe(GameObject g)
{
    if (!g.activeInHierarchy || (!g.guiTexture && !g.guiText && g.transform.eulerAngles.x == 0))
        return null;
    Vector3 p = g.transform.position;
    string d = $"at {p.x * Screen.width:0},{p.y * Screen.height:0}";
    if (g.guiTexture)
        d += $" size {g.guiTexture.pixelInset.width:0}x{g.guiTexture.pixelInset.height:0} alpha {g.guiTexture.color.a:0.##}";
    if (g.guiText)
        d += $" \"{g.guiText.text}\"";
    if (g.transform.eulerAngles.x != 0)
        d += $" angle {g.transform.eulerAngles.x:0}";
    return d;
}
