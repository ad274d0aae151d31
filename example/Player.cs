/*
 * Turns text commands into engine actions. The constructor empties the engine, registers the scene
 * builders, builds MainMenu and runs its first frame, and Run then takes one line at a time. Run
 * strips comments, echoes the line and passes its words to Do. Do handles seed, load, wait, the
 * input values and the printouts without a frame of their own, and sends every other command to
 * Deliver, after which one frame runs. A failing command is reported and the next line still runs.
 * The dragging list carries a pending drag from a drag command to the next tap, release or drag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The console player: starts in MainMenu and runs one command a line (see README.md), as a user
/// at the engine would, with a frame of 0.02 s game time.
/// </summary>
public class Player
{
    /// <summary>
    /// End-drag handlers of the object last dragged; EndDrag calls them and empties the list, so a
    /// second release finds nothing to end.
    /// </summary>
    List<IEndDragHandler> dragging = new List<IEndDragHandler>();

    public Player()
    {
        Engine.Reset();
        Scenes.Register();
        Load("MainMenu");
    }

    // A scene is built, wakes and runs its first frame.
    static void Load(string scene)
    {
        Engine.LoadNow(scene);
        Engine.Frame();
    }

    static void Print(string line) => Engine.Output(line);

    /// <summary>
    /// Invariant culture keeps the dot as the decimal separator on any machine locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // The active board objects (tag ObjectFind), numbered from 1 as `board` shows them.
    public static List<GameObject> Board() => GameObject.FindGameObjectsWithTag("ObjectFind").ToList();

    /// <summary>
    /// #3 picks the third entry of Board (index 2); #0 or a number past the end gives null and so
    /// the ArgumentException, and # before a non-number makes int.Parse throw.
    /// </summary>
    static GameObject Target(string name)
    {
        GameObject go = name.StartsWith("#") ? Board().ElementAtOrDefault(int.Parse(name.Substring(1)) - 1) : GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static void Send<T>(GameObject go, Action<T> call) => go.GetComponents<T>().ToList().ForEach(call);

    public void Run(string line)
    {
        // `#` starts a comment, except in a board number such as #12.
        string text = Regex.Replace(line, @"(^|\s)#(?!\d).*", "").Trim();
        // Empty and comment-only lines are neither echoed nor run; 'tap #2 # first piece' becomes
        // 'tap #2'.
        if (text == "") return;
        Print("> " + text);
        string[] w = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try { Do(w); }
        catch (Exception e) { Engine.Report(e); }
    }

    void Do(string[] w)
    {
        switch (w[0])
        {
            case "seed": UnityEngine.Random.InitState(int.Parse(w[1])); return;
            case "load": Load(w[1]); return;
            case "wait":
                // Seconds become frames of 0.02 s: wait 1 runs 50 and wait 0.5 runs 25; zero or
                // less runs none, and the loop stops once Application.Quit has been called.
                for (int n = (int)Math.Round(Number(w[1]) / Time.deltaTime); n > 0 && !Engine.QuitRequested; n--) Engine.Frame();
                return;
            case "axis": Input.SetAxis(w[1], Number(w[2])); return;
            case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2])); return;
            // The state is every later word joined by single spaces with quotes trimmed from both
            // ends, so anim Credits "Base Layer.Show" plays Base Layer.Show.
            case "anim": Target(w[1]).GetComponent<Animator>().Play(string.Join(" ", w.Skip(2)).Trim('"')); return;
            case "look": Look(); return;
            case "board": ShowBoard(); return;
            case "prefs":
                foreach (KeyValuePair<string, object> p in PlayerPrefs.All) Print(p.Key + " = " + p.Value);
                return;
        }
        // The frame runs only when Deliver did not throw, so an unknown command or a missing
        // object advances no time.
        Deliver(w);
        Engine.Frame();
    }

    // Input arrives within a frame; the frame then runs.
    void Deliver(string[] w)
    {
        // One event object serves every handler of the command, always with delta (-100, 0) and
        // scrollDelta (0, -1).
        PointerEventData data = new PointerEventData { delta = new Vector2(-100, 0), scrollDelta = new Vector2(0, -1) };
        switch (w[0])
        {
            case "click":
                GameObject go = Target(w[1]);
                Button button = go.GetComponent<Button>();
                Toggle toggle = go.GetComponent<Toggle>();
                // A button wins over a toggle on the same object; a toggle flips and its listeners
                // get the new value; a disabled control only prints, and the frame still runs.
                if (button != null && button.interactable) button.onClick.Invoke();
                else if (toggle != null && toggle.interactable)
                {
                    toggle.isOn = !toggle.isOn;
                    toggle.onValueChanged.Invoke(toggle.isOn);
                }
                else Print(w[1] + " is not an interactable button or toggle");
                break;
            // The key counts as down only in the frame that follows.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); break;
            case "tap":
                GameObject tapped = Target(w[1]);
                // OnMouseDown and then OnMouseUp reach every script on the object before a pending
                // drag ends.
                Send<MonoBehaviour>(tapped, m => Engine.Call(m, "OnMouseDown"));
                Send<MonoBehaviour>(tapped, m => Engine.Call(m, "OnMouseUp"));
                EndDrag(data);
                break;
            case "press": Send<IPointerDownHandler>(Target(w[1]), h => h.OnPointerDown(data)); break;
            case "release":
                Send<IPointerUpHandler>(Target(w[1]), h => h.OnPointerUp(data));
                EndDrag(data);
                break;
            // A drag ends when the pointer is next released (a tap or release), as in the engine,
            // where the release that ends a drag reaches OnMouseUp before OnEndDrag.
            case "drag":
                EndDrag(data);
                GameObject dragged = Target(w[1]);
                Send<IDragHandler>(dragged, h => h.OnDrag(data));
                dragging = dragged.GetComponents<IEndDragHandler>().ToList();
                break;
            case "scroll": Send<IScrollHandler>(Target(w[1]), h => h.OnScroll(data)); break;
            case "collide":
                GameObject a = Target(w[1]), b = Target(w[2]);
                // Each side gets a Collision2D built from the other's Collider2D.
                Send<MonoBehaviour>(a, m => Engine.Call(m, "OnCollisionEnter2D", new Collision2D(b.GetComponent<Collider2D>())));
                Send<MonoBehaviour>(b, m => Engine.Call(m, "OnCollisionEnter2D", new Collision2D(a.GetComponent<Collider2D>())));
                break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
    }

    void EndDrag(PointerEventData data)
    {
        dragging.ForEach(h => h.OnEndDrag(data));
        dragging.Clear();
    }

    /// <summary>
    /// Lists every object that is neither a board piece nor below one; colour shows only when not
    /// white, and position only when not at the origin.
    /// </summary>
    static void Look()
    {
        Print("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject go in GameObject.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => !OnBoard(g)))
        {
            List<string> parts = new List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text t: parts.Add("text \"" + t.text + "\"" + (t.color.Equals(Color.white) ? "" : " " + t.color)); break;
                    case Button b: parts.Add(b.interactable ? "button" : "button disabled"); break;
                    case Toggle t: parts.Add(t.isOn ? "toggle on" : "toggle off"); break;
                    case AudioSource s:
                        parts.Add("audio " + s.clip + (s.isPlaying ? " playing" : " stopped") + (s.mute ? " muted" : "") + (s.lastOneShot != null ? " last one-shot " + s.lastOneShot : ""));
                        break;
                    case Animator a: parts.Add("animator " + a.currentState + string.Concat(a.Parameters.Select(p => " " + p.Key + "=" + p.Value))); break;
                    case ScrollRect r: parts.Add("scroll " + r.horizontalNormalizedPosition.ToString("0.000", CultureInfo.InvariantCulture) + (r.horizontal ? "" : " locked")); break;
                    case GameEngine e: parts.Add("mode " + e.mode + " state " + e.state); break;
                }
            }
            Print(go.name + (parts.Count > 0 ? ": " + string.Join("; ", parts) : "") + (go.transform.position.Equals(Vector3.zero) ? "" : " at " + go.transform.position));
        }
    }

    static bool OnBoard(GameObject go) => go.tag == "ObjectFind" || (go.transform.parent != null && OnBoard(go.transform.parent.gameObject));

    static void ShowBoard()
    {
        List<GameObject> board = Board();
        // The first line is #1, the number Target accepts; scale is localScale.x rounded to a
        // whole number.
        for (int i = 0; i < board.Count; i++)
            Print("#" + (i + 1) + " " + board[i].name + " ids " + string.Join(",", board[i].GetComponent<ObjectHide>().idFind) + " scale " + board[i].transform.localScale.x.ToString("0", CultureInfo.InvariantCulture));
        GameObject engine = GameObject.Find("GameEngine");
        if (engine == null) return;
        string[,] names = engine.GetComponent<GameEngine>().ObjectToFind;
        for (int i = 0; i < 3; i++)
        {
            // For category 8 with 3 left the name comes from column 1 of ObjectToFind, and with 1
            // left from column 0; an id of 0 prints a dash.
            int id = GameEngine.findWhat[i, 0], left = GameEngine.findWhat[i, 1];
            Print("row " + (i + 1) + ": " + (id > 0 ? "category " + id + " \"" + names[id, left > 1 ? 1 : 0] + "\" left " + left : "-"));
        }
    }
}
