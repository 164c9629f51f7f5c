/*
 * Each test drives a freshly built Level through whole frames and button or key presses, then
 * checks positions, pools, labels, saved values, time scale and sounds. Tests run one at a time
 * because the engine, PlayerPrefs, Time, Global and the banner state are static and shared. Sound
 * checks read isPlaying or the lines written to the console.
 */
using System;
using System.IO;
using System.Linq;
using AdvancedShooterKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the host's level scene afresh, with fresh saved values.
public class LevelTests
{
    /// <summary>
    /// Pause state as one tuple: time scale, pause panel shown, PAUSE button label and banner
    /// shown.
    /// </summary>
    static object Paused(Level level) => (Time.timeScale, level.pause.activeSelf, level.LabelOf(4).text, Ads.shown);

    [Fact]
    public void StartPlacesThePlayerAndLabelsFromSavedValues()
    {
        var level = new Level("KEY_LEVEL=1", "MusicMusic=1");
        // KEY_LEVEL=1 selects map 1, so the player starts at that map's position and rotation.
        Assert.Equal((Maps.getMap(1).mPos, Maps.getMap(1).mRot), (level.player.transform.position, level.player.transform.eulerAngles));
        // MusicMusic=1 is saved as music off, and the labels show it.
        Assert.Equal(new[] { "SOUND/ON", "MUSIC/OFF", "QUALITY/LOW" }, new[] { 6, 7, 11 }.Select(s => level.LabelOf(s).text));
        // With music off the background does not play; the mission label shows the map number plus
        // one.
        Assert.Equal((false, false, "MISSION 2"), (level.audio.background.isPlaying, Ads.shown, level.hud.mission.text));
    }

    [Fact]
    public void WavesBringTheirEnemiesNearTheirPlaceThenTheLevelIsWon()
    {
        var level = new Level();
        var waves = Maps.getMap(0).mEnemies;
        // At the first wave's time only its first enemy exists, within 3 units of the wave's place
        // in x and z.
        level.Wait(waves[0].mTime);
        var enemy = Assert.Single(level.pools.enemy1Pooler.pooledObjects);
        Assert.InRange(enemy.transform.position.x, waves[0].mPos.x - 3, waves[0].mPos.x + 3);
        Assert.InRange(enemy.transform.position.z, waves[0].mPos.z - 3, waves[0].mPos.z + 3);
        Assert.False(Global.isWin);
        // For map 0 this is (5+6)+(10+8)+(10+6) = 45 seconds, enough for every wave.
        level.Wait(waves.Sum(w => w.mTime + 2 * w.mSize));
        Assert.True(Global.isWin);
        // Map 0 has one mLevel 2 wave of 3, so the enemy2 pool ends with 3 copies.
        Assert.Equal(waves.Where(w => w.mLevel == 2).Sum(w => w.mSize), level.pools.enemy2Pooler.pooledObjects.Count);
    }

    [Fact]
    public void RefreshGoesOnAtOnceAndTheNextWaveWaitsOneSecond()
    {
        var level = new Level();
        var first = Maps.getMap(0).mEnemies[0];
        // Called directly, refresh brings the first enemy at once.
        level.init.refresh();
        Assert.Single(level.Enemies());
        // For map 0 the first wave has 3 enemies: after 7 seconds there are 4, the rest of that
        // wave plus the first of the next.
        level.Wait(2 * first.mSize + 1);
        Assert.Equal(first.mSize + 1, level.Enemies().Count);
    }

    [Fact]
    public void BloodComesWhereItIsAskedThenGoesBackToItsPool()
    {
        var level = new Level();
        var pos = new Vector3(1, 2, 3);
        // Kind 1 with no parent, and kind 3 parented to the player; each kind uses its own pool.
        level.init.initBlood(1, pos, null);
        level.init.initBlood(3, pos, level.player.transform);
        var blood = level.pools.blood1Pooler.pooledObjects.Single();
        Assert.Equal(pos, blood.transform.position);
        Assert.Same(level.player.transform, level.pools.blood3Pooler.pooledObjects.Single().transform.parent);
        // The blood prefabs were given AutoDisable with time 2 in Level, so 20 frames return the
        // copy to its pool.
        level.Wait(2);
        Assert.False(blood.activeSelf);
        level.init.initBlood(1, pos, null);
        // The same copy is reused: the pool still holds one object, active again.
        Assert.True(Assert.Single(level.pools.blood1Pooler.pooledObjects).activeSelf);
    }

    [Fact]
    public void HeadshotBloodDoesNotRestartAPlayingHeadshot()
    {
        var level = new Level();
        // Headshot is 1 s long and starts at 0.1 s, after the constructor's frame, so it ends at
        // 1.1 s; a restart at 0.6 s would last until 1.6 s, yet at 1.2 s it is silent.
        level.init.initBlood(2, default, null);
        Assert.True(level.audio.headshot.isPlaying);
        level.Wait(0.5f);
        level.init.initBlood(2, default, null);
        level.Wait(0.6f);
        Assert.False(level.audio.headshot.isPlaying);
    }

    [Fact]
    public void SpaceAndFireShootEveryFrameWithoutAClick()
    {
        var level = new Level();
        // 10 frames of Space and 10 frames of FIRE make 20 shots, one per frame; no sound object
        // is taken, so no click plays.
        level.Key(KeyCode.Space, 1);
        level.Hold(1, 1);
        Assert.Equal(20, level.player.GetComponentInChildren<WeaponsManager>().shots[0]);
        Assert.Empty(level.pools.AudioPooler.pooledObjects);
    }

    [Fact]
    public void NextClicksAndTakesTheNextWeapon()
    {
        var level = new Level();
        // NEXT moves to weapon 1 and takes one pooled sound object for its click.
        level.Hold(2, 0);
        Assert.Equal(1, level.player.GetComponentInChildren<WeaponsManager>().current);
        Assert.Single(level.pools.AudioPooler.pooledObjects);
    }

    [Fact]
    public void ZoomSetsZoom()
    {
        var level = new Level();
        // Global is static and Engine.Reset leaves it alone, so it is cleared first to show that
        // the button sets it.
        Global.zoom = false;
        level.Hold(3, 0);
        Assert.True(Global.zoom);
    }

    [Fact]
    public void PauseHoldsTheWavesUntilResumed()
    {
        var level = new Level();
        // Escape pauses: time stops, the panel shows, the button reads PLAY and the banner shows.
        level.Key(KeyCode.Escape, 0);
        Assert.Equal((0f, true, "PLAY", true), Paused(level));
        // With timeScale 0 the scaled time does not advance, so 30 seconds of frames bring no
        // wave.
        level.Wait(30);
        Assert.Empty(level.Enemies());
        level.Key(KeyCode.Escape, 0);
        Assert.Equal((1f, false, "PAUSE", false), Paused(level));
        level.Hold(4, 0);
        Assert.Equal((0f, true, "PLAY", true), Paused(level));
        // RESUME only marks the press on pointer down; it resumes on pointer up.
        level.buttons[5].OnPointerDown(null);
        Assert.True(Global.isPressed);
        level.buttons[5].OnPointerUp(null);
        Assert.Equal((1f, false, "PAUSE", false), Paused(level));
        Assert.False(Global.isPressed);
    }

    [Fact]
    public void SoundAndMusicSwitchSaveAndSilence()
    {
        var level = new Level();
        Assert.True(level.audio.background.isPlaying);
        // One tap switches sound off and the other switches music off; both are saved as 1.
        level.Hold(6, 0);
        level.Hold(7, 0);
        Assert.Equal((1, 1, "SOUND/OFF", "MUSIC/OFF"), (PlayerPrefs.GetInt("MusicSound"), PlayerPrefs.GetInt("MusicMusic"), level.LabelOf(6).text, level.LabelOf(7).text));
        Assert.False(level.audio.background.isPlaying);
        Assert.Single(level.pools.AudioPooler.pooledObjects);
        level.Hold(7, 0);
        Assert.Equal("MUSIC/ON", level.LabelOf(7).text);
        Assert.True(level.audio.background.isPlaying);
    }

    [Fact]
    public void QualityGoesRoundAndBackToLow()
    {
        var level = new Level();
        // Each tap moves the quality one step, 0 to 3 and back to 0, and saves it under
        // KEY_QUALITY.
        foreach (var (label, quality) in new[] { ("MEDIUM", 1), ("GOOD", 2), ("HIGH", 3), ("LOW", 0) })
        {
            level.Hold(11, 0);
            Assert.Equal(("QUALITY/" + label, quality, quality), (level.LabelOf(11).text, QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("KEY_QUALITY")));
        }
    }

    [Fact]
    public void SaveMePaysAndGivesThePlayerBack()
    {
        // With 2500 coins, saving costs 1000, leaving 1500.
        var level = new Level("COIN=2500");
        // After 5 seconds the first enemy exists, so the check that saving clears the enemies
        // means something.
        level.Wait(5);
        var health = level.player.GetComponentInChildren<Health>();
        // Death is set up by hand: no health, the result panel shown and time stopped.
        health.health = 0;
        level.hud.life.text = "LIFE 0%";
        level.result.SetActive(true);
        Time.timeScale = 0;
        level.Hold(9, 0);
        Assert.Equal((1f, 1500, 100, "LIFE 100%", false), (Time.timeScale, PlayerPrefs.GetInt("COIN"), health.health, level.hud.life.text, level.result.activeSelf));
        Assert.Empty(level.Enemies());
        Assert.Equal(("COIN 1500", "SAVE ME 1000"), (level.hud.price.text, level.hud.alertPrice.text));
    }

    [Fact]
    public void SaveMeWithTooFewCoinsChangesNothingAndOnceWonLoadsWeapon()
    {
        // 999 coins are one short of the 1000 a save costs.
        var level = new Level("COIN=999");
        level.Wait(5);
        level.Hold(9, 0);
        Assert.Equal((999, 1), (PlayerPrefs.GetInt("COIN"), level.Enemies().Count));
        Assert.Null(SceneManager.loaded);
        // Once the level is won, SAVE ME loads the Weapon scene and takes no coins.
        Global.isWin = true;
        level.Hold(9, 0);
        Assert.Equal(("Weapon", 999), (SceneManager.loaded, PlayerPrefs.GetInt("COIN")));
    }

    [Fact]
    public void HomeAndWeaponLeaveWithTimeRunning()
    {
        var level = new Level();
        // Time is stopped as if paused, to show that leaving starts it again.
        Time.timeScale = 0;
        level.Hold(8, 0);
        Assert.Equal(("Home", 1f), (SceneManager.loaded, Time.timeScale));
        Time.timeScale = 0;
        level.Hold(10, 0);
        Assert.Equal(("Weapon", 1f), (SceneManager.loaded, Time.timeScale));
    }

    [Fact]
    public void EffectsPlayOnPooledSoundObjectsUntilTheClipEnds()
    {
        var level = new Level();
        // The win clip is 3 s long, so after 30 frames its sound object is back in the pool, and
        // the click reuses it.
        level.audio.PlayWin();
        var sound = Assert.Single(level.pools.AudioPooler.pooledObjects);
        level.Wait(3);
        Assert.False(sound.activeSelf);
        level.audio.PlayClick();
        Assert.True(Assert.Single(level.pools.AudioPooler.pooledObjects).activeSelf);
    }

    [Fact]
    public void DeathPlaysMostlyDead2AndGhostIsSilentWithMusicOff()
    {
        // Music is off, so the ghost sound must stay silent.
        var level = new Level("MusicMusic=1");
        var (stdout, output) = (Console.Out, new StringWriter());
        Console.SetOut(output);
        // Each of the 400 deaths plays one of three clips; dead3 and dead each come 10 to 100
        // times and dead2 makes up the rest, with ranges wide enough for random picks.
        for (int i = 0; i < 400; i++) level.audio.PlayDeath();
        level.audio.PlayrandomGhost();
        Console.SetOut(stdout);
        // Lines are trimmed so a '\r' left by WriteLine does not break the lookup.
        var played = output.ToString().Split('\n').ToLookup(s => s.Trim());
        Assert.InRange(played["sound: dead3"].Count(), 10, 100);
        Assert.InRange(played["sound: dead"].Count(), 10, 100);
        Assert.Equal(400, new[] { "dead3", "dead", "dead2" }.Sum(c => played["sound: " + c].Count()));
        Assert.False(level.audio.randomGhost.isPlaying);
    }
}
