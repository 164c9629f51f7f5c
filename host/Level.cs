/*
 * Builds the level scene in code, object by object, so a host or a test can drive the game's
 * scripts. The constructor clears the engine and saved values, stores the given prefs, makes the
 * managers, pools, player, canvas and buttons, and wires them into the game's components. It then
 * runs one frame, so Awake and Start run on everything active. Wait, Hold and Key then move time
 * in whole frames of FrameTime while a button or key stays pressed. Button fills the buttons
 * dictionary, and LabelOf reads the Text that Button puts first under each button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdvancedShooterKit;
using UnityEngine;
using UnityEngine.UI;

// Unity's part for the level scene: builds it in code as its scene file held it (art is blank),
// with saved PlayerPrefs values ("KEY_LEVEL=1"), runs its first frame, then frames and input.
public class Level
{
    /// <summary>
    /// Seconds per frame: Wait(1) runs 10 frames.
    /// </summary>
    public const float FrameTime = 0.1f;
    public readonly GameObject player, pause, result;
    public readonly AudioManager audio;
    public readonly ObjectPoolerManager pools;
    public readonly HudElements hud;
    public readonly InitSprite init;
    /// <summary>
    /// Keyed by each PointerListener's state number; a second button with the same number would
    /// replace the first here.
    /// </summary>
    public readonly Dictionary<int, PointerListener> buttons = new Dictionary<int, PointerListener>();

    public Level(params string[] prefs)
    {
        // Must come before the prefs are stored, since Reset empties PlayerPrefs and drops the
        // objects of any level built before.
        Engine.Reset();
        // Each pref is "KEY=VALUE" with an int value; text with no '=' or a value that is not an
        // int throws.
        foreach (var pref in prefs.Select(p => p.Split('=')))
            PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));

        new GameObject("Global").AddComponent<Global>();
        audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.background = Source("background", 60, true);
        audio.headshot = Source("headshot", 1);
        audio.randomGhost = Source("randomGhost", 3);
        audio.click = new AudioClip("click", 0.2f);
        audio.dead = new AudioClip("dead", 1.5f);
        audio.live = new AudioClip("live", 2);
        audio.bloodSquirt = new AudioClip("bloodSquirt", 0.5f);
        audio.dead2 = new AudioClip("dead2", 1.5f);
        audio.dead3 = new AudioClip("dead3", 1.5f);
        audio.win = new AudioClip("win", 3);

        pools = new GameObject("ObjectPoolerManager").AddComponent<ObjectPoolerManager>();
        pools.AudioPooler = Pool("sound", p => p.AddComponent<AudioSource>());
        pools.blood1Pooler = Pool("blood1", p => p.AddComponent<AutoDisable>().time = 2);
        pools.blood2Pooler = Pool("blood2", p => p.AddComponent<AutoDisable>().time = 2);
        pools.blood3Pooler = Pool("blood3", p => p.AddComponent<AutoDisable>().time = 2);
        pools.enemy1Pooler = Pool("enemy1");
        pools.enemy2Pooler = Pool("enemy2");
        pools.enemy3Pooler = Pool("enemy3");

        player = new GameObject("Player");
        var weapons = Child(player, "Weapons").AddComponent<WeaponsManager>();
        weapons.weapons = new[] { "PISTOL", "ASSAULT RIFLE" };
        weapons.shots = new int[2];
        Child(player, "Health").AddComponent<Health>();

        var canvas = new GameObject("Canvas");
        hud = canvas.AddComponent<HudElements>();
        hud.mission = Label(canvas, "MISSION");
        hud.life = Label(canvas, "LIFE 100%");
        hud.price = Label(canvas, "COIN");
        pause = new GameObject("PausePanel");
        // The same object goes into the result field and into the HUD's result panel.
        result = hud.result = Child(canvas, "ResultPanel");
        hud.alertPrice = Label(result, "SAVE ME");
        Button(result, 9, "SAVE ME");
        Button(result, 10, "WEAPON");
        // Hidden only after its children exist; its two buttons stay reachable through buttons
        // even while they are inactive.
        result.SetActive(false);
        Button(canvas, 1, "FIRE");
        Button(canvas, 2, "NEXT");
        Button(canvas, 3, "ZOOM");
        pause.transform.parent = canvas.transform;
        Button(canvas, 4, "PAUSE");
        Button(pause, 5, "RESUME");
        Button(pause, 6, "SOUND");
        Button(pause, 7, "MUSIC");
        Button(pause, 11, "QUALITY");
        Button(pause, 8, "HOME");
        // While hidden, the pause buttons get no Awake or Update; they get them once the panel is
        // activated.
        pause.SetActive(false);

        init = new GameObject("InitSprite").AddComponent<InitSprite>();
        init.mPlayer = player.transform;
        init.pnPause = pause;
        // Child 0 of a button is the Text that Button adds, so this is the PAUSE button's label.
        init.txtPause = LabelOf(4);
        init.txtSound = LabelOf(6);
        init.txtMusic = LabelOf(7);
        init.txtQuality = LabelOf(11);
        // One frame runs Awake, OnEnable, Start and a first Update on every active behaviour, so
        // the level starts before the constructor returns.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Only active copies count; an inactive copy is back in its pool.
    /// </summary>
    public List<GameObject> Enemies() =>
        new[] { pools.enemy1Pooler, pools.enemy2Pooler, pools.enemy3Pooler }.SelectMany(p => p.pooledObjects).Where(e => e.activeSelf).ToList();

    /// <summary>
    /// An unknown state number throws KeyNotFoundException.
    /// </summary>
    public Text LabelOf(int state) => buttons[state].transform.GetChild(0).GetComponent<Text>();

    // whole frames of FrameTime, at least one
    public void Wait(float seconds)
    {
        // The frame count is rounded, with at least one frame: Wait(0.5) runs 5 frames, and
        // Wait(0) or Wait(0.04) runs 1.
        for (int i = 0; i < Math.Max(1, Math.Round(seconds / FrameTime)); i++) Engine.Frame(FrameTime);
    }

    public void Hold(int state, float seconds)
    {
        // Because Wait runs at least one frame, Hold(state, 0) still leaves the button down for
        // one frame before it is released.
        buttons[state].OnPointerDown(null);
        Wait(seconds);
        buttons[state].OnPointerUp(null);
    }

    public void Key(KeyCode key, float seconds)
    {
        // The key counts as just pressed only in the first frame, because every Frame clears the
        // pressed-this-frame set.
        Input.Set(key, true);
        Wait(seconds);
        Input.Set(key, false);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static Text Label(GameObject parent, string text)
    {
        var label = Child(parent, text).AddComponent<Text>();
        label.text = text;
        return label;
    }

    void Button(GameObject parent, int state, string label)
    {
        // The player and pause must already exist here, or each listener would get null for them.
        var button = buttons[state] = Child(parent, label).AddComponent<PointerListener>();
        button.state = state;
        button.mFirstPerson = player;
        button.pnPause = pause;
        // Added after the listener object is made, so the label is its child 0, where LabelOf
        // looks.
        Label(button.gameObject, label);
    }

    AudioSource Source(string clip, float length, bool loop = false)
    {
        // All the music and voice sources sit on the AudioManager's own object.
        var source = audio.gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        source.loop = loop;
        return source;
    }

    // a blank prefab, inactive as an asset is, and its pool
    static ObjectPooler Pool(string name, Action<GameObject> make = null)
    {
        // The prefab is a real object in the engine's list but inactive, so it never runs; the
        // pool's copies start from it.
        var prefab = new GameObject(name);
        make?.Invoke(prefab);
        // Deactivated after make has added its components, so every copy carries them and starts
        // inactive until the pool activates it.
        prefab.SetActive(false);
        var pooler = new GameObject(name + "Pooler").AddComponent<ObjectPooler>();
        pooler.pooledObject = prefab;
        return pooler;
    }
}
