/*
 * Drives the game's scenes through a headless host and checks what the player would see and what
 * gets saved. Each test seeds PlayerPrefs, opens a scene, then acts through Scenes.Do commands
 * ("tap", "touch", "key", "wait") or steps fixed frames, and reads back UI text, sprites,
 * component fields, prefs and the captured console log. Frames are always 0.02 s, so 50 frames
 * make one second of game time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Through the example's scenes, one at a time (the game keeps static state), from cleared prefs.
public class JobTests
{
    /// <summary>
    /// Collects console output so tests can look for the "Ads:" and score-posting messages the game
    /// prints.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance per test, so this setup runs before every test; timeScale is
    /// reset because some tests leave it at 0.
    /// </summary>
    public JobTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(log);
    }

    static void Open(string scene)
    {
        // One frame after loading lets the scene finish its first update before any assertion.
        Host.Load(scene);
        Host.Frame(0.02f);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(0.02f);
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// The clip last assigned to the shared sound source, i.e. the most recent sound played.
    /// </summary>
    static AudioClip Played() => SoundController.Instance.source.clip;

    [Fact]
    public void LevelSelectNumbersAndLocksTheButtonsOnEveryVisit()
    {
        PlayerPrefs.SetInt("MaxLevel", 5);
        PlayerPrefs.SetInt("levelgame", 3);
        Open("LevelSelect");
        // Opening twice checks that a second visit numbers and locks the buttons the same way.
        // With MaxLevel 5 and levelgame 3: level 3 is the play button, level 5 the boss, 1, 2 and
        // 4 unlocked, and 6 to 10 locked.
        Open("LevelSelect");
        var sprites = Enumerable.Range(1, 10).Select(i => Get<Image>(i.ToString()).sprite.name);
        Assert.Equal(new[] { "lvOn", "lvOn", "lvPlay", "lvOn", "lvBoss", "lvLock", "lvLock", "lvLock", "lvLock", "lvLock" }, sprites);
        // The fifth child of a button holds its number label.
        Assert.Equal("7", GameObject.Find("7").transform.GetChild(4).GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(700, 2)]
    [InlineData(300, 1)]
    [InlineData(100, 0)]
    public void StarsFollowTheSavedScore(int score, int star)
    {
        PlayerPrefs.SetInt("MaxLevel", 2);
        PlayerPrefs.SetInt("levelgame", 1);
        PlayerPrefs.SetInt("ScoreLevel2", score);
        Open("LevelSelect");
        var stars = GameObject.Find("2").transform;
        // Exactly one of the three star children is active: 700 shows child 2, 300 child 1, 100
        // child 0.
        Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == star), new[] { 0, 1, 2 }.Select(i => stars.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void AnUnlockedLevelIsPlayedAndALockedOneIsNot()
    {
        Open("LevelSelect");
        var sound = SoundController.Instance;
        // Zeroed first to prove that starting a level restores timeScale to 1.
        Time.timeScale = 0;
        // With cleared prefs level 2 is locked, so tapping it keeps the level list open.
        Scenes.Do("tap 2");
        Assert.True(Shown("Levels"));
        Scenes.Do("tap 1");
        Assert.False(Shown("Levels"));
        Assert.True(Shown("Player"));
        Assert.Equal("button", sound.source.clip.name);
        Assert.Equal((1, 1, 1f), (PlayerPrefs.GetInt("statusDan"), PlayerPrefs.GetInt("levelgame"), Time.timeScale));
    }

    [Fact]
    public void StartingALevelMakesTheFightersAndFillsTheHud()
    {
        PlayerPrefs.SetInt("levelgame", 4);
        PlayerPrefs.SetInt("statusDan", 3);
        Open("Lever1");
        // Starting a level writes a default fighter list where only the first fighter is open.
        var fighters = JsonUtility.FromJson<ListFighter>(PlayerPrefs.GetString("FightersInfor"));
        Assert.Equal(new[] { true, false, false }, fighters.List.Select(f => f.Open));
        Assert.Equal(105, healthBar.Instance.max_Health);
        Assert.Equal(("4", "1", "1"), (Text("Level"), Text("ProtectCount"), Text("UltiCount")));
        Assert.True(Get<Button>("Protect").enabled && Get<Button>("Ultimate").enabled);
        // A full bar shows this green.
        Assert.Equal((1f, new Color(0.7019608f, 1, 0.22745098f)), (Get<Image>("Bar").fillAmount, Get<Image>("Bar").color));
        // The player's status is copied from the saved statusDan.
        Assert.Equal(3, PlayerControler.Ins.status);
    }

    [Theory]
    [InlineData(0, 100 + 5 * 3, "player1")]
    [InlineData(1, 150 + 10 * 3, "player2")]
    [InlineData(2, 200 + 15 * 3, "player")]
    public void SavedFightersAreReadBackWithSpentItems(int selected, float health, string animation)
    {
        // Every fighter saved at level 3; each expected maximum health follows base plus per-level
        // step times 3, e.g. 100 + 5 * 3 = 115 for fighter 0.
        PlayerPrefs.SetString("FightersInfor", "{\"List\":[{\"Level\":3},{\"Level\":3},{\"Level\":3}]}");
        PlayerPrefs.SetInt("SelectedFighter", selected);
        // No shield items left, so the Protect button starts disabled.
        PlayerPrefs.SetInt("Itemprotect", 0);
        Open("Lever1");
        Assert.Equal(health, healthBar.Instance.max_Health);
        Assert.Equal(animation, healthBar.Instance.animator.state);
        Assert.False(Get<Button>("Protect").enabled);
    }

    [Fact]
    public void EscapePausesWhileTheGameRunsAndResumeGoesOn()
    {
        PlayerPrefs.SetInt("levelgame", 2);
        Open("Lever1");
        CameraShake.Ins.shake = 0.05f;
        Scenes.Do("key Escape");
        // Pausing stops the shake, time and play together.
        Assert.Equal((0f, 0f, false), (CameraShake.Ins.shake, Time.timeScale, PlayerControler.Ins.isPlay));
        Assert.Equal("Level: 2", Text("ShowLevel"));
        Assert.Contains("Ads: no ad ready", log.ToString());
        // After 0.7 s the pause popup has grown to full scale.
        Scenes.Do("wait 0.7");
        Assert.Equal(Vector3.one, GameObject.Find("PopupPause").transform.localScale);
        Scenes.Do("tap Resume");
        Assert.Equal((1f, true, false), (Time.timeScale, PlayerControler.Ins.isPlay, Shown("PopupPause")));
        Assert.Equal("button", Played().name);
    }

    [Fact]
    public void EnemyBulletsHurtShakeAndEndTheGame()
    {
        Open("Lever1");
        Scenes.prefabs["DanEnemy"].GetComponent<DanEnemy>().scoreDanEnemy = 50;
        var bar = Get<Image>("Bar");
        Scenes.Do("touch DanEnemy");
        // One 50-point bullet: 105 - 50 = 55 health, bar 55/105, and the bar turns orange.
        Assert.Equal((55f, 55f / 105, new Color(1, 0.50980395f, 0)), (ManagerController.Instance.cur_Health, bar.fillAmount, bar.color));
        Assert.False(Shown("DanEnemy(Clone)"));
        Assert.True(Shown("ExplosionDinhDan(Clone)"));
        // A hit plays the hurt animation and turns off the player's collider, so further hits are
        // ignored until it recovers after 5 seconds.
        Assert.Equal(("player_hit1", false), (healthBar.Instance.animator.state, Get<CircleCollider2D>("Player").enabled));
        Scenes.Do("wait 5");
        Assert.Equal(("player1", true), (healthBar.Instance.animator.state, Get<CircleCollider2D>("Player").enabled));
        Scenes.Do("touch DanEnemy");
        // The second hit leaves 5 health and turns the bar red; the third ends the game.
        Assert.Equal(new Color(1, 0, 0), bar.color);
        Scenes.Do("wait 5");
        Scenes.Do("touch DanEnemy");
        Assert.True(ManagerController.Instance.isShowGameOver);
        // The lost popup is not shown at once; it appears within 3 seconds.
        Assert.Equal((false, true, false), (Shown("Player"), Shown("ExplosionLost(Clone)"), Shown("PopupLost")));
        Scenes.Do("wait 3");
        Assert.True(Shown("PopupLost"));
    }

    [Fact]
    public void AnEnemyShipRamsOnceAndCanEndTheGame()
    {
        Open("Lever1");
        Scenes.prefabs["enemyShip"].GetComponent<EnemyShip>().scoreEnemy = 80;
        Scenes.Do("touch enemyShip");
        // Ramming with 80 points leaves 105 - 80 = 25; the ship, unlike a bullet, does not stop
        // the next ram from ending the game.
        Assert.Equal(25f, ManagerController.Instance.cur_Health);
        Assert.Equal((false, true, true), (Shown("enemyShip(Clone)"), Shown("ExplosionEnemy(Clone)"), Shown("ExplosionPlayer(Clone)")));
        Scenes.Do("touch enemyShip");
        Assert.Equal((true, false), (ManagerController.Instance.isShowGameOver, Shown("Player")));
    }

    [Fact]
    public void TheBossEndsTheGameAtOnceAndPauseIsThenIgnored()
    {
        PlayerPrefs.SetInt("HighScore", 90);
        Open("Lever1");
        PlayerControler.Ins.ScorePlayer = 40;
        Scenes.Do("touch Boss_1");
        // A boss touch empties the bar at once, whatever the health.
        Assert.Equal(0f, Get<Image>("Bar").fillAmount);
        // The saved high score stays because 40 is below 90.
        Assert.Equal(("40", "90"), (Text("ScoreLost"), Text("HighScore")));
        Assert.Equal((false, true), (Shown("Player"), Shown("PopupLost")));
        Scenes.Do("key Escape");
        // Escape after the loss neither pauses time nor shows the pause popup.
        Assert.Equal((1f, false), (Time.timeScale, Shown("PopupPause")));
    }

    [Theory]
    [InlineData("Endless", 50, "75", "37", 47)]
    [InlineData("Endless", 100, "100", "37", 47)]
    [InlineData("Lever1", 100, "100", "", 10)]
    public void TheGameOverPopupShowsTheHighScoreAndPaysCoinsInEndless(string scene, int saved, string high, string coins, int money)
    {
        PlayerPrefs.SetInt("HighScore", saved);
        PlayerPrefs.SetInt("HighScoreEndless", saved);
        PlayerPrefs.SetInt("Money", 10);
        Open(scene);
        PlayerControler.Ins.ScorePlayer = 75;
        // 500 damage ends the game in one hit.
        Scenes.prefabs["DanEnemy"].GetComponent<DanEnemy>().scoreDanEnemy = 500;
        Scenes.Do("touch DanEnemy");
        Scenes.Do("wait 3.7");
        // Endless pays the coins shown into Money, 10 + 37 = 47, and shows 75 as the high score
        // only when it beats the saved one; Lever1 shows no coins and leaves Money at 10.
        Assert.Equal((high, coins), (Text("HighScore"), Text("CoinGameOver")));
        Assert.Equal(money, PlayerPrefs.GetInt("Money"));
        Assert.Equal(Vector3.one, GameObject.Find("PopupLost").transform.localScale);
        Assert.Contains("Ads: no ad ready", log.ToString());
        // Only Endless tries to post the score, which fails in this host and logs it.
        Assert.Equal(scene == "Endless", log.ToString().Contains("score 75 not posted"));
    }

    [Fact]
    public void AHealthPickupFollowsTheMagnetAndHealsInTheEatZone()
    {
        Open("Lever1");
        Scenes.Do("touch TangMau magnet");
        var pickup = GameObject.Find("TangMau(Clone)");
        Assert.Equal(-0.08f, pickup.transform.position.y, 4);
        ManagerController.Instance.cur_Health = 50;
        Scenes.Do("touch TangMau(Clone) Eat");
        // The pickup heals 20: 50 becomes 70, and the bar shows 70/105.
        Assert.Equal((70f, 70f / 105), (ManagerController.Instance.cur_Health, Get<Image>("Bar").fillAmount));
        Assert.Equal((false, true), (pickup.activeSelf, Shown("hoimau(Clone)")));
        // Spawning the prefab again hands back the same deactivated object, with its follow flag
        // cleared and physics no longer kinematic.
        Assert.Same(pickup, Scenes.prefabs["TangMau"].Spawn());
        Assert.False(pickup.GetComponent<TangMau>().duoi || pickup.GetComponent<Rigidbody2D>().isKinematic);
        Scenes.Do("touch TangMau(Clone) magnet");
        var before = pickup.transform.position;
        PlayerControler.Ins.gameObject.SetActive(false);
        Frames(5);
        // With the player inactive the magnetised pickup stops moving.
        Assert.Equal(before, pickup.transform.position);
    }

    [Fact]
    public void StarsScoreAndItemsBurstButNotAfterAWin()
    {
        Open("Lever1");
        Scenes.Do("touch StarDiem");
        Assert.Equal((5, "5", "star"), (PlayerControler.Ins.ScorePlayer, Text("Score"), Played().name));
        Assert.Equal((false, true), (Shown("StarDiem(Clone)"), Shown("eatpearl(Clone)")));
        Scenes.Do("touch TangRocket");
        Assert.Equal((false, true), (Shown("TangRocket(Clone)"), Shown("ExplosionItem(Clone)")));
        ManagerController.Instance.isShowWin = true;
        Scenes.Do("touch MangBaove");
        // After a win the shield item is no longer collected.
        Assert.True(Shown("MangBaove(Clone)"));
    }

    [Fact]
    public void WeaponItemsRaiseOrSwitchTheWeapon()
    {
        Open("Lever1");
        var seen = new[] { 0, 1, 3, 3, 1, 1, 2 }.Select(id =>
        {
            Scenes.Do("touch ItemBullet" + id);
            return PlayerControler.Ins.id + ":" + Text("LvBull");
        }).ToList();
        // Taking the current weapon's id raises its level, capped at 4 here; another id switches
        // weapon and keeps the level; the first 3 raised the level to 3 without a switch and the
        // second changed nothing.
        Assert.Equal(new[] { "0:2", "1:2", "1:3", "1:3", "1:4", "1:4", "2:4" }, seen);
        Assert.Equal("eat", Played().name);
    }

    [Fact]
    public void TheShieldSpendsAnItemAndKeepsHitsOffForFiveSeconds()
    {
        Open("Lever1");
        Scenes.Do("tap Protect");
        Assert.Equal(("0", 0, false), (Text("ProtectCount"), PlayerPrefs.GetInt("Itemprotect", 1), Get<Button>("Protect").enabled));
        Assert.True(Shown("Shield"));
        Scenes.Do("touch DanEnemy");
        Assert.Equal(105f, ManagerController.Instance.cur_Health);
        Scenes.Do("wait 5");
        Assert.Equal((false, true), (Shown("Shield"), Get<CircleCollider2D>("Player").enabled));
    }

    [Fact]
    public void TheBackgroundPicksAMaterialAndScrolls()
    {
        Open("Lever1");
        var background = Get<ScrollingBackground>("Background");
        var material = background.GetComponent<MeshRenderer>().material;
        // Exactly the overlay matching the chosen material is present.
        Assert.Equal((material == background.mat1, material == background.mat2), (Shown("matphu1"), Shown("matphu2")));
        Frames(10);
        // The texture offset runs at half a unit per second of game time.
        Assert.Equal(Time.time * 0.5f, material.mainTextureOffset.y, 4);
    }

    [Theory]
    [InlineData("laser", 15)]
    [InlineData("ExplosionEnemy", 50)]
    public void EffectsRecycleThemselvesAfterEachAppearance(string prefab, int lifeFrames)
    {
        Open("Lever1");
        for (int appearance = 0; appearance < 2; appearance++)
        {
            var effect = Scenes.prefabs[prefab].Spawn();
            // The effect is still live one frame before its lifetime ends (15 frames = 0.3 s for
            // laser, 50 = 1 s for the explosion) and gone two frames later; the second pass checks
            // a recycled instance behaves the same.
            Frames(lifeFrames - 1);
            Assert.True(effect.activeSelf);
            Frames(2);
            Assert.False(effect.activeSelf);
        }
    }

    [Fact]
    public void RotateTurnsTenDegreesASecondAboutZ()
    {
        Open("Lever1");
        var planet = GameObject.Find("Planet").transform;
        float start = planet.rotation.eulerAngles.z;
        Frames(50);
        // 50 frames are one second, so the planet turns 10 degrees about Z.
        Assert.Equal(start + 10, planet.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void AHitShakesTheCameraUntilTheShakeDiesDown()
    {
        Open("Lever1");
        var camera = GameObject.Find("Main Camera").transform;
        var home = camera.position;
        Scenes.Do("touch DanEnemy");
        Assert.NotEqual(home, camera.position);
        Frames(3);
        // Three frames (0.06 s) are enough for the shake to die and the camera to return exactly
        // home.
        Assert.Equal(home, camera.position);
    }
}
