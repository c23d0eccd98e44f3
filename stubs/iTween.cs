// Replacement for iTween (the tweening library): MoveTo, RotateTo and FadeTo really move, rotate and
// fade an object over "time" after "delay", then send its "OnComplete" method to it. Easing is linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    float begin;
    float[] from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.begin = Time.time + tween.Number("delay", 0);
    }

    float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

    float[] Read()
    {
        if (kind == "fade")
            return new[] { guiTexture.color.a };
        Vector3 v = kind == "move" ? transform.position : transform.eulerAngles;
        return new[] { v.x, v.y, v.z };
    }

    void Write(float[] v)
    {
        if (kind == "fade")
        {
            Color c = guiTexture.color;
            c.a = v[0];
            guiTexture.color = c;
        }
        else if (kind == "move")
            transform.position = new Vector3(v[0], v[1], v[2]);
        else
            transform.eulerAngles = new Vector3(v[0], v[1], v[2]);
    }

    void Update()
    {
        if (Time.time < begin)
            return;
        if (from == null)
        {
            from = Read();
            string[] keys = kind == "fade" ? new[] { "alpha" } : new[] { "x", "y", "z" };
            // Only the x, y, z or alpha keys are read; a position or rotation Vector3 argument,
            // which iTween accepts, is ignored.
            to = from.Select((f, i) => Number(keys[i], f)).ToArray();
        }
        float time = Number("time", 1);
        float t = time > 0 ? Math.Min(1, (Time.time - begin) / time) : 1;
        Write(from.Select((f, i) => f + (to[i] - f) * t).ToArray());
        if (t < 1)
            return;
        gameObject.components.Remove(this);
        destroyed = true;
        // oncompletetarget and oncompleteparams are not read, unlike iTween; the method always
        // goes to the tween's own object.
        if (args["oncomplete"] is string method)
            gameObject.SendMessage(method);
    }
}
