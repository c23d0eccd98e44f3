/*
 * Base for the page tests: it captures console output so tests can count printed calls by line
 * prefix, and it taps GUI objects at the centre of their screen rect.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through the example's Scenes and reads what the stand-ins print.
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // Console output is shared by the whole process, so tests run one at a time (see the
        // assembly attribute) to keep each test's printed lines apart.
        Console.SetOut(output);
        AdIDs.XML_URL = "file:///nonexistent/allcomman.xml";
        AdIDs.BACKUP_XML_URL = "file:///nonexistent/backup.xml";
        BribeviaMoreGames.showWebView = false;
    }

    protected string[] Lines { get { return output.ToString().Split(Environment.NewLine); } }

    protected int Count(string start) { return Lines.Count(l => l.StartsWith(start)); }

    protected void TapOn(string name)
    {
        // GameObject.Find returns null for a missing name, and this line then throws.
        Rect r = GameObject.Find(name).guiTexture.GetScreenRect();
        Scenes.Tap(r.x + r.width / 2, r.y + r.height / 2);
    }
}
