// The engine's part at run time: typed commands become clicks, touches, triggers and frames, and
// what the screen would show that changed is printed after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Play drives a loaded scene from typed commands and reports what differs from the last report, so
/// it keeps the printed state per object, position, input and camera, plus read indices into the
/// sound, ad and scene-load lists.
/// </summary>
public class Play
{
    /// <summary>
    /// The last recorded state of each object: whether it was active in the hierarchy, its Text,
    /// and its RectTransform anchorMax.x as a bar value. It is cleared on a scene load and pruned
    /// of objects that leave the object list.
    /// </summary>
    readonly Dictionary<GameObject, (bool shown, string text, float bar)> seen = new Dictionary<GameObject, (bool, string, float)>();
    /// <summary>
    /// The last printed position of the monster and the player, keyed by object name, so a position
    /// prints again only after a move of at least one metre.
    /// </summary>
    readonly Dictionary<string, Vector3> at = new Dictionary<string, Vector3>();
    /// <summary>
    /// The last printed run and look axes; both start at zero, so zero input is never printed.
    /// </summary>
    Vector2 move, look;
    /// <summary>
    /// -1 makes the first Changes that finds a main camera print its field of view, unless that is
    /// -1 as well.
    /// </summary>
    float fov = -1;
    /// <summary>
    /// Indices into the played-sound, shown-ad and loaded-scene lists: Changes prints the entries
    /// from these indices on, then moves them to the end.
    /// </summary>
    int sounds, ads, loads;

    public Play(string scene)
    {
        // Scenes are registered before LoadScene, which names one of them.
        Scenes.Register();
        // Counting from the lists' current lengths leaves out sounds, ads and loads from before
        // this Play.
        sounds = AudioSource.played.Count;
        ads = Advertisement.shown.Count;
        // This is read before the load, so the load that follows counts as new and the first
        // Changes prints the whole screen.
        loads = SceneManager.loaded.Count;
        SceneManager.LoadScene(scene);
        // A zero-length frame builds the requested scene at its end and calls Start on its
        // scripts; until then the scene's objects do not exist.
        EngineLoop.Frame(0);
    }

    public static void Main()
    {
        // This also makes every later Set or Delete rewrite the file; when the file is missing,
        // play starts with no settings.
        PlayerPrefs.Load("playerprefs.txt");
        Play play = new Play("MainMenu");
        // The starting screen is printed before any command is read.
        Console.Write(play.Changes());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            // When input comes from a file or pipe, each command is echoed so that the output
            // reads as a transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                Console.Write(play.Do(line));
            }
            catch (Exception e)
            {
                // A failing command is printed and the loop goes on with the next line.
                Console.WriteLine("error: " + e);
            }
        }
    }

    /// <summary>Runs one command; returns what changed on screen, or why nothing was done.</summary>
    public string Do(string line)
    {
        // The refusal is dropped here because the returned text already carries it.
        return Do(line, out _);
    }

    /// <summary>As Do; refused is why nothing was done, or null when the command ran.</summary>
    public string Do(string line, out string refused)
    {
        // Empty entries are dropped, so repeated spaces do not add words; an all-space line gives
        // no words, and Command refuses that before w[0] is read.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        refused = Command(w);
        if (refused != null) return refused + "\n";
        // A zero-length frame after a command lets scripts react through Start, Update, due
        // invokes and a requested scene load. wait has already run its own frames.
        if (w[0] != "wait") EngineLoop.Frame(0);
        return Changes();
    }

    string Command(string[] w)
    {
        if (w.Length == 2 && w[0] == "wait")
        {
            // For example, "wait 1.5" runs 75 frames of 0.02 s. Negative values and values that
            // are not numbers are refused.
            if (!float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0) return "wait takes seconds";
            EngineLoop.Run(s);
            return null;
        }
        // Each form is a command word followed by its arguments: OBJ is an object name, X and Y
        // are screen coordinates, and TAG is an object name or a tag.
        string[] forms = { "click OBJ", "down OBJ X Y", "drag OBJ X Y", "up OBJ", "enter OBJ TAG", "exit OBJ TAG" };
        // A form matches only when both the first word and the word count agree, so "click" on its
        // own lists the commands.
        string form = forms.FirstOrDefault(f => f.Split(' ')[0] == w.FirstOrDefault() && f.Split(' ').Length == w.Length);
        if (form == null) return "commands: wait S, " + string.Join(", ", forms);
        GameObject go = Scenes.Find(w[1]);
        if (go == null) return "no object " + w[1];
        // An object is refused when it is hidden itself or through any inactive parent.
        if (!go.activeInHierarchy) return w[1] + " is not shown";
        if (w[0] == "click")
        {
            Button button = go.GetComponent<Button>();
            if (button == null || !button.interactable || !button.enabled) return w[1] + " is not a pressable button";
            // The selection is set before the listeners run, so a click handler that reads the
            // current selection sees this button.
            EventSystem.current.currentSelectedGameObject = go;
            button.onClick.Invoke();
            return null;
        }
        if (w[0] == "enter" || w[0] == "exit")
        {
            // A name is tried before a tag. For a tag, the first object in the list that carries
            // it is taken, and whether it is active is checked next. For example, "Monster"
            // matches the monster's tag, because the object itself is named "monster".
            GameObject other = Scenes.Find(w[2]) ?? EngineLoop.objects.FirstOrDefault(o => o.tag == w[2]);
            if (other == null) return "no object or tag " + w[2];
            Collider mine = go.GetComponent<Collider>(), theirs = other.GetComponent<Collider>();
            // The entering object may have no collider at all, but the other object must be active
            // and have an enabled collider. That collider is passed to the handlers.
            if (mine != null && !mine.enabled || theirs == null || !theirs.enabled || !other.activeInHierarchy) return "no contact: a collider is off or missing";
            foreach (Component c in go.GetComponents())
            {
                // Every MonoBehaviour on the object whose class has the handler, public or not, is
                // called. Each call goes through EngineLoop.Call, so one script that throws is
                // logged and the others still run.
                MethodInfo m = c.GetType().GetMethod(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null && c is MonoBehaviour) EngineLoop.Call(() => m.Invoke(c, new object[] { theirs }));
            }
            return null;
        }
        // "up" takes no X and Y, so its position is never parsed.
        PointerEventData data = new PointerEventData();
        if (w.Length == 4)
        {
            // Parsing uses the invariant culture, so the decimal separator is always '.'.
            if (!float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out data.position.x)
                || !float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out data.position.y)) return "X and Y are numbers";
        }
        // Every matching component receives the event, in component order. handled is set when at
        // least one of them matched; otherwise the command is refused.
        bool handled = false;
        foreach (Component c in go.GetComponents())
        {
            if (w[0] == "down" && c is IPointerDownHandler d) { d.OnPointerDown(data); handled = true; }
            if (w[0] == "drag" && c is IDragHandler g) { g.OnDrag(data); handled = true; }
            if (w[0] == "up" && c is IPointerUpHandler u) { u.OnPointerUp(data); handled = true; }
        }
        return handled ? null : w[1] + " takes no " + w[0];
    }

    /// <summary>What the screen shows that changed since the last call: all of it after a scene load.</summary>
    public string Changes()
    {
        List<string> lines = new List<string>();
        // loaded is set when any scene load is new. The loop prints each new scene in load order
        // and moves loads forward.
        bool loaded = SceneManager.loaded.Count != loads;
        for (; loads < SceneManager.loaded.Count; loads++) lines.Add("scene: " + SceneManager.loaded[loads]);
        if (loaded)
        {
            // After a load the snapshots are dropped, so every shown object, text, bar and
            // position is printed afresh.
            seen.Clear();
            at.Clear();
        }
        Dictionary<GameObject, bool> changed = new Dictionary<GameObject, bool>();
        List<string> texts = new List<string>();
        foreach (GameObject go in EngineLoop.objects)
        {
            bool on = go.activeInHierarchy;
            string text = go.GetComponent<Text>()?.text;
            // The cast holds because every GameObject's transform is a RectTransform. A value of 0
            // counts as no bar.
            float bar = ((RectTransform)go.transform).anchorMax.x;
            bool had = seen.TryGetValue(go, out (bool shown, string text, float bar) old);
            // An object's visibility counts as changed when it differs from the recorded one; an
            // object not seen before counts only when it is active.
            if (had ? old.shown != on : on) changed[go] = on;
            // Newlines are escaped so that each text stays on one output line.
            if (on && !string.IsNullOrEmpty(text) && (!had || !old.shown || old.text != text)) texts.Add(go.name + ": \"" + text.Replace("\n", "\\n") + "\"");
            if (on && bar != 0 && (!had || !old.shown || Math.Abs(old.bar - bar) >= 0.005f)) texts.Add(go.name + ": bar at " + Math.Round(bar * 100) + "%");
            // While the bar moves less than 0.005, the recorded value stays at the last printed
            // one, so slow drift adds up. For example, 0.500, 0.503, 0.506 prints at 0.506, as
            // "51%".
            seen[go] = (on, text, had && on && Math.Abs(old.bar - bar) < 0.005f ? old.bar : bar);
        }
        // Objects that left the object list, such as those of an unloaded scene, are dropped.
        // ToList copies the keys first, because removing entries while enumerating them would
        // throw.
        foreach (GameObject gone in seen.Keys.Where(g => !EngineLoop.objects.Contains(g)).ToList()) seen.Remove(gone);
        // A child hidden with its parent is left out.
        List<GameObject> top = changed.Keys.Where(g => changed[g] || g.transform.parent == null
            || !changed.TryGetValue(g.transform.parent.gameObject, out bool p) || p).ToList();
        string shown = string.Join(", ", top.Where(g => changed[g]).Select(g => g.name));
        string hidden = string.Join(", ", top.Where(g => !changed[g]).Select(g => g.name));
        // After a load, the list is the full set of visible objects, so it is labelled "on
        // screen".
        if (shown != "") lines.Add((loaded ? "on screen: " : "shown: ") + shown);
        if (hidden != "") lines.Add("hidden: " + hidden);
        lines.AddRange(texts);
        if (Camera.main != null && Camera.main.fieldOfView != fov)
        {
            fov = Camera.main.fieldOfView;
            lines.Add("camera: field of view " + fov.ToString(CultureInfo.InvariantCulture));
        }
        if (AudioSource.played.Count > sounds)
        {
            // New sounds are grouped by name in order of first appearance. For example, step,
            // door, step, step prints "step x3, door".
            lines.Add("sounds: " + string.Join(", ", AudioSource.played.Skip(sounds).GroupBy(n => n)
                .Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
            sounds = AudioSource.played.Count;
        }
        RigidbodyFirstPersonController body = Scenes.Find("player")?.GetComponent<RigidbodyFirstPersonController>();
        // Equals is exact, so any change in an axis prints, although the output is rounded to two
        // decimals. The assignment inside the call updates move.
        if (body != null && !body.RunAxis.Equals(move)) lines.Add("move input " + Point(2, (move = body.RunAxis).x, move.y));
        if (body != null && !body.mouseLook.LookAxis.Equals(look)) lines.Add("look input " + Point(2, (look = body.mouseLook.LookAxis).x, look.y));
        // The monster and the player, once they have moved a metre since last printed.
        foreach (GameObject go in new[] { Scenes.Find("monster"), Scenes.Find("player") })
        {
            // The position is skipped when the object has moved less than one metre since it was
            // last printed. A first sighting, or one after a load has cleared at, always prints.
            if (go == null || at.TryGetValue(go.name, out Vector3 last) && Vector3.Distance(last, go.transform.position) < 1f) continue;
            Vector3 p = at[go.name] = go.transform.position;
            lines.Add(go.name + " at " + Point(0, p.x, p.y, p.z));
        }
        for (; ads < Advertisement.shown.Count; ads++) lines.Add("ad played: " + Advertisement.shown[ads]);
        // When nothing changed, the result is an empty string.
        return string.Join("", lines.Select(l => l + "\n"));
    }

    /// <summary>The coordinates, rounded to the given decimals.</summary>
    static string Point(int decimals, params float[] v)
    {
        // Adding 0.0 turns a rounded -0 into 0.
        return "(" + string.Join(", ", v.Select(f => (Math.Round(f, decimals) + 0.0).ToString(CultureInfo.InvariantCulture))) + ")";
    }
}
