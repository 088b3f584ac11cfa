// Plays Unity's part for the level-select scene: builds the scene's objects from the real scripts
// on the stand-in in stubs/, then turns each typed line into Start, a frame or an input event and
// prints what the screen shows. Start it with the argument "android" for the Android platform.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Scene
{
    /// <summary>
    /// Sixteen level buttons per page, laid out four by four; the tests show page 1, slot 5
    /// standing for level 21, that is 16 × 1 + 5.
    /// </summary>
    public const int slots = 16;
    public readonly arrow next, back;
    public readonly levelno[] buttons = new levelno[slots];
    public readonly GUIText[] labels = new GUIText[slots];
    public readonly GUITexture[] stars = new GUITexture[slots];
    public readonly GameObject[] locks = new GameObject[slots];
    public readonly GUITexture page;
    public readonly GameObject window, loading;
    public readonly AudioSource click;
    public readonly ratation spinner;
    // The objects with scripts, in the order that they are called: the arrows first.
    private readonly List<GameObject> scripted = new List<GameObject>();
    /// <summary>
    /// Pictures page1 to page5, one per page; the tests show page number 1 displaying page2, so a
    /// page number indexes this array directly.
    /// </summary>
    private readonly Texture2D[] pages = new Texture2D[5];
    /// <summary>
    /// Pictures stars0 to stars3, indexed by a level's star count: a saved LevelStars1 of 3 shows
    /// stars3 on slot 1.
    /// </summary>
    private readonly Texture2D[] starPictures = new Texture2D[4];

    public Scene ()
    {
        for (int i = 0; i < pages.Length; i++)
            pages[i] = new Texture2D("page" + (i + 1));
        for (int i = 0; i < starPictures.Length; i++)
            starPictures[i] = new Texture2D("stars" + i);
        page = Make<GUITexture>("page");
        page.texture = pages[0];
        window = new GameObject("level_window");
        window.AddComponent<Animation>();
        loading = new GameObject("Loading");
        // Hidden until a level button opens an unlocked level, which the tests check by seeing it
        // turn active.
        loading.active = false;
        click = Make<AudioSource>("click");
        // The arrows are made before the slot loop so they head the scripted list, and their
        // Start, which seeds the saved unlock count, runs before the buttons' Start.
        next = MakeArrow("next", Arrow.Next, new Rect(420, 0, 60, 60));
        back = MakeArrow("back", Arrow.Back, new Rect(0, 0, 60, 60));
        Texture2D level = new Texture2D("level"), levelPressed = new Texture2D("level_pressed");
        for (int i = 0; i < slots; i++)
        {
            GUITexture gui = Make<GUITexture>("slot" + (i + 1));
            // Column i % 4 and row i / 4, 80 pixels apart with 60-pixel buttons: slot 6 (i = 5)
            // sits at 160, 160. The grid spans x from 80 to 380, clear of the back arrow (0 to 60)
            // and the next arrow (420 to 480).
            gui.pixelInset = new Rect(80 + i % 4 * 80, 80 + i / 4 * 80, 60, 60);
            gui.texture = level;
            buttons[i] = gui.gameObject.AddComponent<levelno>();
            buttons[i].normal_texture = level;
            buttons[i].selectr_texture = levelPressed;
            buttons[i].btn_gui = gui;
            buttons[i].audio_source = click;
            // Each button's place on its page, 1 to 16; the tests show slot 5 opening level 21
            // while page 1 is shown.
            buttons[i].ae = i + 1;
            buttons[i].Loading_window = loading;
            scripted.Add(gui.gameObject);
            labels[i] = Make<GUIText>("label" + (i + 1));
            stars[i] = Make<GUITexture>("star" + (i + 1));
            locks[i] = new GameObject("lock" + (i + 1));
        }
        spinner = Make<ratation>("spinner");
        scripted.Add(spinner.gameObject);
    }

    private static T Make<T> (string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    private arrow MakeArrow (string name, Arrow btn, Rect rect)
    {
        GUITexture gui = Make<GUITexture>(name);
        gui.pixelInset = rect;
        gui.texture = new Texture2D(name);
        arrow a = gui.gameObject.AddComponent<arrow>();
        a.normal_texture = gui.texture;
        a.selectr_texture = new Texture2D(name + "_pressed");
        a.audio_source = click;
        a.btn = btn;
        a.Portion_gui = page;
        a.portion_Texture = pages;
        a.star_gui = stars;
        a.star_Texture = starPictures;
        a.levelno_gui = labels;
        a.lock_ = locks;
        a._level_window = window;
        scripted.Add(gui.gameObject);
        return a;
    }

    /// <summary>
    /// Delivers only to active objects, so an inactive arrow neither updates nor reacts; the escape
    /// test relies on this.
    /// </summary>
    private static void Message (GameObject target, string message)
    {
        if (target.active)
            target.SendMessage(message);
    }

    /// <summary>One frame: time runs on, the input holds for it, and every script gets Update.</summary>
    private void Frame (float seconds, Touch[] touches, KeyCode key)
    {
        // Frame lengths add up in Time.time, which Animation compares with each clip's end, so
        // they decide when a slide's clip is over.
        Time.deltaTime = seconds;
        Time.time += seconds;
        Input.touches = touches;
        Input.keyDown = key;
        foreach (GameObject target in scripted)
            Message(target, "Update");
        // Input is cleared after the frame so a touch or key is seen by exactly one round of
        // Update; without this it would repeat on every later frame.
        Input.touches = new Touch[0];
        Input.keyDown = KeyCode.None;
    }

    private GameObject Find (string name)
    {
        if (name == "next")
            return next.gameObject;
        if (name == "back")
            return back.gameObject;
        // Slot names are "1" to "16"; anything else gives null, which makes Run reject the line.
        return int.TryParse(name, out int slot) && slot >= 1 && slot <= slots ? buttons[slot - 1].gameObject : null;
    }

    /// <summary>A touch on the button's rectangle, with the mouse messages that Unity simulates for it.</summary>
    private void Tap (GameObject button, bool began)
    {
        Rect r = button.GetComponent<GUITexture>().pixelInset;
        // The touch lands at the centre of the button's inset, so HitTest on that button is true:
        // for next, at 450, 30.
        Touch touch = new Touch { phase = began ? TouchPhase.Began : TouchPhase.Ended, position = new Vector2(r.x + r.width / 2, r.y + r.height / 2) };
        // The simulated mouse messages go before the frame: enter on began, up then exit on ended.
        if (began)
            Message(button, "OnMouseEnter");
        else
        {
            Message(button, "OnMouseUp");
            Message(button, "OnMouseExit");
        }
        // A zero-length frame carries the touch without moving time.
        Frame(0, new[] { touch }, KeyCode.None);
    }

    public void Run (string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = w.Length > 0 ? w[0] : "";
        // Only three-word lines get a target; pref and status do not use it.
        GameObject target = w.Length == 3 ? Find(w[2]) : null;
        if (verb == "pref" && w.Length == 3 && int.TryParse(w[2], out int value))
            PlayerPrefs.SetInt(w[1], value);
        else if (verb == "start" && w.Length == 1)
            foreach (GameObject o in scripted)
                Message(o, "Start");
        else if (verb == "mouse" && target != null && (w[1] == "enter" || w[1] == "up" || w[1] == "exit"))
            Message(target, "OnMouse" + char.ToUpper(w[1][0]) + w[1].Substring(1));
        else if (verb == "touch" && target != null && (w[1] == "began" || w[1] == "ended"))
            Tap(target, w[1] == "began");
        else if (verb == "key" && w.Length == 2 && w[1] == "escape")
            Frame(0, new Touch[0], KeyCode.Escape);
        else if (verb == "frame" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
            Frame(seconds, new Touch[0], KeyCode.None);
        else if (verb == "status" && w.Length == 3 && (w[1] == "next" || w[1] == "back") && Enum.TryParse(w[2], out Animation_status status) && Enum.IsDefined(status))
            Find(w[1]).GetComponent<arrow>().animation_Status = status;
        else
            Console.WriteLine("can't read: " + line);
    }

    public void Print ()
    {
        Console.Write("page: " + page.texture.name);
        for (int i = 0; i < slots; i++)
            Console.Write("{0}{1,2}: {2,-9} {3,-6} {4}", i % 4 == 0 ? "\n" : " | ", i + 1, locks[i].active ? "locked" : "level " + labels[i].text,
                stars[i].texture == null ? "-" : stars[i].texture.name, buttons[i].btn_gui.texture.name.PadRight(13));
        Console.WriteLine();
        Console.WriteLine("next: {0} {1}; back: {2} {3}", next.guiTexture.texture.name, next.animation_Status, back.guiTexture.texture.name, back.animation_Status);
        Animation clip = window.animation;
        Console.WriteLine("window plays: {0}; loading: {1}; scene asked for: {2}; click: {3}; spinner Y: {4}",
            clip.IsPlaying(clip.clip) ? clip.clip : "-", loading.active ? "shown" : "hidden", Application.loadedLevelName ?? "-",
            click.isPlaying ? "played" : "-", spinner.transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture));
        // Cleared after printing so "played" reports only a click from the line just run.
        click.isPlaying = false;
    }

    public static void Main (string[] args)
    {
        if (args.Length > 0 && args[0] == "android")
            Application.platform = RuntimePlatform.Android;
        Scene scene = new Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            scene.Run(line);
            scene.Print();
        }
    }
}
