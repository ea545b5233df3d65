// The host's part that Unity's scenes and physics would play: builds the level select, "Lever1"
// and its endless variant in code, wired as the inspector would, and acts the player's taps,
// keys and contacts. Sprites, materials and clips are blank placeholders with a name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Filled by Prefab and read by Touch, so "touch NAME" spawns a fresh copy of a registered
    /// prefab; a second Prefab call with the same name replaces the entry.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Screen names each of these only while GameObject.Find finds an active object of that name,
    /// so a hidden popup or an inactive Player drops out of the list.
    /// </summary>
    static readonly string[] shown = { "Player", "Shield", "PopupPause", "PopupLost" };

    public static void Register()
    {
        Host.Register("LevelSelect", LevelSelect);
        // Both gameplay scenes come from one builder; only ManagerController.Endless differs
        // between them.
        Host.Register("Lever1", () => Gameplay(false));
        Host.Register("Endless", () => Gameplay(true));
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root, since SetParent(null) only detaches it.
        obj.transform.SetParent(parent?.transform);
        return obj;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void AddButton(string name, GameObject parent, Action onClick)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        // With a null listener, as for Ultimate, a tap finds the button but runs nothing.
        if (onClick != null) button.onClick.AddListener(onClick);
    }

    /// <summary>
    /// The sprite carries only a name, which Screen prints in place of the picture.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static void Sound()
    {
        var sound = Obj("SoundController").AddComponent<SoundController>();
        sound.source = sound.gameObject.AddComponent<AudioSource>();
        // One clip per Sounds name in enum order, so clips[(int)sound] in PlaySoundEffect picks
        // the matching clip: eat is 2 and gets the clip named eat.
        sound.clips = Enum.GetNames(typeof(Sounds)).Select(n => new AudioClip { name = n }).ToArray();
    }

    static void LevelSelect()
    {
        Sound();
        var levels = Obj("Levels").AddComponent<LevelControler>();
        levels.lvOn = Art("lvOn");
        levels.lvPlay = Art("lvPlay");
        levels.lvLock = Art("lvLock");
        levels.lvBoss = Art("lvBoss");
        // All ten buttons share the name Level, so "tap Level" reaches only the first active one,
        // as GameObject.Find returns the earliest made.
        for (int i = 0; i < 10; i++)
        {
            var button = Obj("Level", levels.gameObject);
            button.AddComponent<Image>().sprite = levels.lvPlay;
            button.AddComponent<Button>();
            var item = button.AddComponent<levelitem>();
            item.star1 = Star("star1", button);
            item.star2 = Star("star2", button);
            item.star3 = Star("star3", button);
            item.box = Obj("box", button);
            Label("Text", button);
        }
    }

    static GameObject Star(string name, GameObject button)
    {
        var star = Obj(name, button);
        star.AddComponent<Image>().sprite = Art(name);
        // Stars start hidden, so Screen lists none until a script activates them.
        star.SetActive(false);
        return star;
    }

    // An inactive object that the scripts spawn or that meets the player.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var prefab = Obj(name, null, tag);
        prefab.AddComponent<CircleCollider2D>();
        // Kept inactive so Host.Load does not wake it and GameObject.Find never returns it; only
        // its spawned copies take part in play.
        prefab.SetActive(false);
        return prefabs[name] = prefab;
    }

    static GameObject Effect(string name)
    {
        var effect = Prefab(name);
        effect.AddComponent<explosions_script>().Destroytime = 1;
        return effect;
    }

    static void Gameplay(bool endless)
    {
        // Entries from an earlier build point at objects that Host.Load has destroyed, so they are
        // dropped before the new ones are made.
        prefabs.Clear();
        Sound();
        var camera = Obj("Main Camera");
        // Set before CameraShake wakes, since Host.Load wakes objects only after the whole build,
        // so its Awake records this as the rest position.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraShake>();
        var canvas = Obj("Canvas");
        var manager = Obj("ManagerController").AddComponent<ManagerController>();
        manager.Endless = endless;
        manager.Trans = Obj("Items").transform;
        manager.Coin = Label("Coin", canvas, "0");
        var effects = Obj("EffectManager").AddComponent<EffectManager>();
        effects.hoimau = Effect("hoimau");
        effects.eatpearl = Effect("eatpearl");
        effects.eatitem = Effect("eatitem");
        Obj("GPS").AddComponent<GPS>();
        Obj("GamePlayCanvas", canvas).AddComponent<GamePlayCanvas>().LvBull = Label("LvBull", canvas);

        var background = Obj("Background").AddComponent<ScrollingBackground>();
        background.gameObject.AddComponent<MeshRenderer>();
        background.mat1 = new Material { name = "mat1" };
        background.mat2 = new Material { name = "mat2" };
        background.matphu1 = Obj("matphu1", background.gameObject);
        background.matphu2 = Obj("matphu2", background.gameObject);
        Obj("Planet").AddComponent<rotate>();

        var player = Obj("Player", null, "Player");
        player.transform.position = new Vector3(0, -2, 0);
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<PlayerControler>(); // before healthBar, whose OnEnable reads its score
        var bar = player.AddComponent<healthBar>();
        bar.animator = player.AddComponent<Animator>();
        // Eat and magnet are children of the player with their own tags and colliders, so they go
        // inactive along with it.
        Obj("Eat", player, "Eat").AddComponent<CircleCollider2D>();
        Obj("magnet", player, "magnet").AddComponent<CircleCollider2D>();
        bar.player = player;
        bar.Baoveobj = Obj("Shield", player);
        bar.ColorDefault = new Color(1, 1, 1);
        bar.LstFighterInfor = new ListFighter();
        bar.Bar = Obj("Bar", canvas);
        bar.Bar.AddComponent<Image>();
        bar.level = Label("Level", canvas);
        bar.ScorePlayer = Label("Score", canvas);
        bar.textProtect = Label("ProtectCount", canvas);
        bar.textUlti = Label("UltiCount", canvas);
        AddButton("Protect", canvas, bar.Showprotected);
        AddButton("Ultimate", canvas, null);
        // The lost popup's labels are its children, so hiding it hides them too; inside a load
        // SetActive sends no OnDisable.
        bar.popUpLost = Obj("PopupLost", canvas);
        bar.ScorePlayerLost = Label("ScoreLost", bar.popUpLost);
        bar.highScore = Label("HighScore", bar.popUpLost);
        bar.coinGameOver = Label("CoinGameOver", bar.popUpLost);
        bar.popUpLost.SetActive(false);
        bar.ExplosionEnemy = Effect("ExplosionEnemy");
        bar.ExplosionPlayer = Effect("ExplosionPlayer");
        bar.ExplosionStar = Effect("ExplosionStar");
        bar.ExplosionItem = Effect("ExplosionItem");
        bar.ExplosionDinhDan = Effect("ExplosionDinhDan");
        bar.ExplosionLost = Effect("ExplosionLost");

        var pause = Obj("PauseController").AddComponent<Pause>();
        pause.popUpPause = Obj("PopupPause", canvas);
        pause.ShowLevel = Label("ShowLevel", pause.popUpPause);
        AddButton("Pause", canvas, pause.PauseScreen);
        // Resume sits inside the pause popup, so "tap Resume" reaches it only while that popup is
        // shown.
        AddButton("Resume", pause.popUpPause, pause.btnResume);

        Prefab("laser").AddComponent<laserGreenShot>();
        // Values set on a prefab carry into each copy, since Instantiate clones the component
        // fields.
        Prefab("DanEnemy", "DanEnemy").AddComponent<DanEnemy>().scoreDanEnemy = 10;
        Prefab("enemyShip", "enemyShip").AddComponent<EnemyShip>().scoreEnemy = 30;
        Prefab("Boss_1", "Boss_1");
        Prefab("StarDiem", "StarDiem");
        Prefab("TangRocket");
        Prefab("MangBaove", "MangBaove");
        // Four prefabs, ItemBullet0 to ItemBullet3, share the tag ItemBullet and carry ID 0 to 3.
        for (int id = 0; id < 4; id++) Prefab("ItemBullet" + id, "ItemBullet").AddComponent<itemDanControl>().ID = id;
        var health = Prefab("TangMau", "TangMau");
        health.AddComponent<Rigidbody2D>();
        health.AddComponent<TangMau>();
    }

    // One line of the player's input, then the frames it takes: "wait SECONDS" runs frames of
    // 0.02 s, any other line one frame.
    public static void Do(string line)
    {
        // Repeated spaces are dropped; a line of fewer than two words does nothing and runs no
        // frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) return;
        int frames = 1;
        switch (words[0])
        {
            case "tap":
                // GameObject.Find sees only active objects, and a Button that is not enabled is
                // skipped too.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button != null && button.enabled) button.onClick.Invoke();
                break;
            case "key":
                // Enum.Parse throws for a name that KeyCode lacks; the key counts as down only
                // through the next frame, as Host.Frame clears it.
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Touch(words[1], words.Length > 2 ? words[2] : "Player");
                break;
            case "wait":
                // Read with a dot in any culture: "wait 1" gives 1 / 0.02 = 50 frames, "wait 0.1"
                // gives 5; a negative time gives no frame.
                frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02);
                break;
        }
        for (int i = 0; i < frames; i++) Host.Frame(0.02f);
    }

    // As physics would: both sides get OnTriggerEnter2D, unless a collider is off.
    static void Touch(string name, string with)
    {
        // A registered prefab name spawns an active copy at the prefab's place (or reuses a
        // recycled one), which wakes on SetActive; any other name must match an active object.
        var a = prefabs.TryGetValue(name, out var prefab) ? prefab.Spawn() : GameObject.Find(name);
        var b = GameObject.Find(with);
        var ca = a?.GetComponent<Collider2D>();
        var cb = b?.GetComponent<Collider2D>();
        // Nothing happens if either side is missing, has no Collider2D, or has it disabled.
        if (ca == null || cb == null || !ca.enabled || !cb.enabled) return;
        // The first object's scripts hear first, each getting the other's collider, then the
        // second's get the first's.
        a.SendMessage("OnTriggerEnter2D", cb);
        b.SendMessage("OnTriggerEnter2D", ca);
    }

    // Each shown text, each image's sprite or fill and colour, and which of the player, the
    // shield and the popups are up.
    public static string Screen()
    {
        var lines = new List<string>();
        // Host.Objects keeps creation order, so the screen lists objects in the order the scene
        // built them.
        foreach (var o in Host.Objects.Where(o => o.activeInHierarchy))
        {
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            if (text != null) lines.Add(o.name + ": " + text.text);
            // An image with a sprite prints the sprite's name; without one, its fill to two places
            // and the colour record, such as fill 0.50 for a half-full bar.
            if (image != null) lines.Add(o.name + ": " + (image.sprite != null ? image.sprite.name : $"fill {image.fillAmount:0.00} {image.color}"));
        }
        lines.Add("shown: " + string.Join(", ", shown.Where(n => GameObject.Find(n) != null)));
        return string.Join(Environment.NewLine, lines);
    }
}
