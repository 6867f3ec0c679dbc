/*
 * Runs the game scripts end to end under xUnit. Every test starts from the menu built by
 * Program.Start, then drives it with the host's text commands or jumps straight into scene 1
 * through Play. It then checks which objects are shown, where health bars sit and which lines were
 * printed. Console, PlayerPrefs and the Engine fields are static and shared, so parallel runs are
 * turned off and looping tests call Program.Start again for each case.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes that example/ builds, through its commands, from a fresh start.
public class GameTests
{
	/// <summary>
	/// Every Console line printed during a test lands here, so Count can check ad, link and usage
	/// lines.
	/// </summary>
	readonly StringWriter output = new();

	public GameTests()
	{
		// xUnit makes a new instance for each test, so each test gets a fresh writer to count
		// from.
		Console.SetOut(output);
		// This resets PlayerPrefs, time scale and sound pause, loads the menu and runs one frame,
		// so the menu script's Awake and Start have run before the test body.
		Program.Start();
	}

	static void Do(params string[] commands)
	{
		foreach (var c in commands) Program.Do(c);
	}

	/// <summary>
	/// Play skips the menu clicks and runs no frame. Awake runs during Load, Start only on the next
	/// command's frame, and prefs set earlier still hold.
	/// </summary>
	static void Play(int level)
	{
		PlayerPrefs.SetInt("Level", level);
		Engine.Load(1);
	}

	/// <summary>
	/// Find sees only objects active in the hierarchy and not destroyed, so Shown is false for
	/// hidden and removed objects alike.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Transform.Find also returns inactive children, so Menu reaches screens that Shown reports as
	/// hidden.
	/// </summary>
	static Transform Menu(string name) => GameObject.Find("Canvas").transform.Find(name);
	static GameObject StartButton => Menu("LevelScreen").Find("Start").gameObject;
	static bool StartOn => StartButton.GetComponent<Button>().interactable && StartButton.GetComponent<Animator>().enabled;
	static Transform Bar(string name) => GameObject.Find(name + "_Health").transform;
	/// <summary>
	/// TrimEnd drops the carriage return WriteLine may add, so a line counts only when it matches
	/// whole.
	/// </summary>
	int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

	[Fact]
	public void MenuOpensWithStartOffAndAfterAWinOnTheNextLevel()
	{
		Assert.False(StartButton.GetComponent<Button>().interactable);
		Assert.False(StartButton.GetComponent<Animator>().enabled);
		// Reloading scene 0 builds a new menu script that reads these flags; the test expects
		// level 3 chosen and both flags reset to "false".
		PlayerPrefs.SetString("Next", "true");
		PlayerPrefs.SetString("NextUnlock3", "true");
		Engine.Load(0);
		Assert.True(Shown("LevelScreen") && Shown("LevelImage_3") && !Shown("MenuButtons") && StartOn);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal("false", PlayerPrefs.GetString("Next"));
		Assert.Equal("false", PlayerPrefs.GetString("NextUnlock3"));
	}

	[Fact]
	public void SoundFollowsTheSavedSettingAndTheButtonFlipsIt()
	{
		// The null-conditional gives null when no sprite is set, so an unset image fails the
		// assertion instead of throwing.
		string Sprite(string image) => Menu("Setting").Find(image).GetComponent<Image>().sprite?.name;
		Assert.False(AudioListener.pause);
		Assert.Equal("SoundOn", Sprite("On"));
		Do("click SoundButtonClick");
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
		Assert.True(AudioListener.pause);
		Assert.Equal("SoundOff", Sprite("On"));
		// Pause is cleared by hand, so only the reload and its first frame can set it back from
		// the saved SOUND value 0.
		AudioListener.pause = false;
		Engine.Load(0);
		Engine.Frame();
		Assert.True(AudioListener.pause);
		Assert.Equal("SoundOff", Sprite("On"));
		Do("click SoundButtonClick");
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
		Assert.False(AudioListener.pause);
		Assert.Equal("SoundOn", Sprite("On"));
	}

	[Fact]
	public void PlaySettingsAndBackNavigateTheMenu()
	{
		Do("click Play");
		Assert.True(Shown("LevelScreen"));
		// With Next set, the reloaded menu opens on the level screen, so BackButton has both that
		// screen and Setting to hide.
		PlayerPrefs.SetString("Next", "true");
		Engine.Load(0);
		Do("click SettingButton");
		Assert.True(Shown("Setting") && !Shown("MenuButtons"));
		Do("click BackButton");
		Assert.True(!Shown("LevelScreen") && !Shown("Setting") && Shown("MenuButtons"));
		Assert.Equal(1, Count("Ad: HeyZap interstitial"));
	}

	[Fact]
	public void LevelOneIsAlwaysOpenAndShowsItsImageAlone()
	{
		// Level 2 is clicked first so that clicking 1 must undo what level 2 showed.
		Do("click Play", "click LevelsButton 2", "click LevelsButton 1");
		Assert.True(Shown("LevelImage_1") && !Shown("LevelImage_2") && !Shown("Lock_2") && StartOn);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void LevelNIsLockedUntilTheLevelBeforeReachesN()
	{
		Do("click Play");
		for (int n = 2; n <= 5; n++)
		{
			// The lock holds while level{n-1} is n-1 and lifts once it reaches n. For n = 3,
			// level2 = 2 shows Lock_2 with Start off, and level2 = 3 hides it with Start on. The
			// one Lock_2 object serves every level.
			PlayerPrefs.SetInt("level" + (n - 1), n - 1);
			Do("click LevelsButton " + n);
			Assert.True(Shown("Lock_2") && !StartButton.GetComponent<Button>().interactable && !StartButton.GetComponent<Animator>().enabled);
			Assert.True(Shown("LevelImage_" + n) && !Shown("LevelImage_" + (n - 1)));
			Assert.Equal(n, PlayerPrefs.GetInt("Level"));
			PlayerPrefs.SetInt("level" + (n - 1), n);
			Do("click LevelsButton " + n);
			Assert.True(!Shown("Lock_2") && StartOn);
		}
	}

	[Fact]
	public void LevelStartShowsLoadingAndLoadsTheGame()
	{
		// Taken before the click, because LevelStart's frame loads scene 1 and Canvas is then
		// gone, but the old object keeps its activeSelf.
		var loading = Menu("Loading").gameObject;
		Do("click Play", "click LevelsButton 1", "click LevelStart");
		Assert.True(loading.activeSelf);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Count("Ad: HeyZap interstitial"));
	}

	[Fact]
	public void LinksOpenTheStorePagesAndSocialSites()
	{
		// The third word reaches OpenLink as its single int parameter through Click.
		for (int i = 1; i <= 5; i++) Do("click OpenLink " + i);
		Assert.Equal(new[] {
			"OpenURL https://play.google.com/store/apps/details?id=com.example.crashgame",
			"OpenURL https://play.google.com/store/apps/developer?id=Example+Studio",
			"OpenURL https://www.facebook.com/ExampleStudio",
			"OpenURL https://plus.google.com/u/1/000000000000000000000",
			"OpenURL https://twitter.com/ExampleStudio" }, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd()));
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		Assert.False(Engine.over);
		// Escape is down for exactly one frame; Application.Quit is what sets Engine.over.
		Do("key escape");
		Assert.True(Engine.over);
	}

	[Fact]
	public void GameShowsTheChosenLevelAndHidesGoAfterTwoSeconds()
	{
		PlayerPrefs.SetString("fail", "true");
		Play(2);
		Assert.True(Shown("Level_2") && !Shown("Level_1") && !Shown("Level_3") && Shown("GO"));
		Assert.Equal("false", PlayerPrefs.GetString("fail"));
		Assert.Equal("true", PlayerPrefs.GetString("Abcd"));
		// 1.9 s is 114 frames and the next 0.2 s another 12, so GO must outlast frame 114 and be
		// gone by frame 126.
		Do("wait 1.9");
		Assert.True(Shown("GO") && !Shown("GameFail"));
		Do("wait 0.2");
		Assert.False(Shown("GO"));
	}

	[Fact]
	public void EnemyDiesOneHitPastItsLevelsThresholdAndIsRemovedAQuarterSecondLater()
	{
		// From these numbers, each level 1 hit moves the bar 0.025 left and shrinks it by 0.045,
		// and each level 2 hit by 0.035 and 0.065. The next hit kills: the 13th and 9th.
		foreach (var (level, hits, x, scale) in new[] { (1, 12, -0.3f, 0.46f), (2, 8, -0.28f, 0.48f) })
		{
			// The constructor ran only once, so each case resets the shared state itself.
			Program.Start();
			Play(level);
			var enemy = $"Enemy_{level}a";
			Do($"hit {enemy} {hits}");
			Assert.Equal(x, Bar(enemy).localPosition.x, 3);
			Assert.Equal(scale, Bar(enemy).localScale.x, 3);
			Assert.False(Shown("Blast(Clone)"));
			Do($"hit {enemy}");
			Assert.Equal(-0.0009687036f, Bar(enemy).localScale.x);
			Assert.True(Shown("Blast(Clone)") && Shown(enemy));
			// 0.25 s is 15 frames; the blast already shows, but the enemy must be gone by then.
			Do("wait 0.25");
			Assert.False(Shown(enemy));
		}
	}

	[Fact]
	public void PlayerBarShrinksByWhatHitItAndTheLevel()
	{
		Play(1);
		Do("hit Wall");
		// At level 1 a wall hit costs 0.0035 of position and 0.007 of scale, and an enemy hit
		// costs 0.0048 and 0.009.
		Assert.Equal(0.1965f, Bar("Player").localPosition.x, 4);
		Assert.Equal(0.993f, Bar("Player").localScale.x, 4);
		Do("hit Enemy_1a");
		Assert.Equal(0.1917f, Bar("Player").localPosition.x, 4);
		Assert.Equal(0.984f, Bar("Player").localScale.x, 4);
		// Reloading rebuilds the player at x = 0.2. At level 3 an enemy and a wall together cost
		// 0.013 and 0.027.
		Play(3);
		Do("hit Enemy_3a", "hit Wall");
		Assert.Equal(0.187f, Bar("Player").localPosition.x, 4);
		Assert.Equal(0.973f, Bar("Player").localScale.x, 4);
	}

	[Fact]
	public void PlayerDiesAtTheThresholdAndGameFailShowsOnceWithOneAd()
	{
		Play(1);
		// Per the test, 158 wall hits at level 1 leave the player alive and the 159th kills it;
		// the second wait checks the ad still prints only once.
		Do("hit Wall 158", "wait 1");
		Assert.True(Shown("Player") && !Shown("GameFail") && !Shown("Blast(Clone)"));
		Do("hit Wall");
		Assert.True(Shown("GameFail") && Shown("Blast(Clone)"));
		Do("wait 0.5");
		Assert.False(Shown("Player"));
		Do("wait 1");
		Assert.Equal(1, Count("Ad: AdMob interstitial"));
	}

	[Fact]
	public void ClearingLevelsOneAndTwoShowsCompleteWithOneAd()
	{
		foreach (var (level, hits) in new[] { (1, 13), (2, 9) })
		{
			Program.Start();
			// The writer is shared across iterations, so it is emptied to count only this level's
			// ad.
			output.GetStringBuilder().Clear();
			Play(level);
			// The second enemy is left one hit short of dying, so Complete must wait for that last
			// hit.
			Do($"hit Enemy_{level}a {hits}", $"hit Enemy_{level}b {hits - 1}", "wait 1");
			Assert.False(Shown("Complete"));
			Do($"hit Enemy_{level}b", "wait 1");
			Assert.True(Shown("Complete"));
			Assert.Equal(1, Count("Ad: AdMob interstitial"));
		}
	}

	[Fact]
	public void SecondWaveShowsForSevenSecondsAndItsLastEnemyWinsLevelsThreeAndFour()
	{
		foreach (var level in new[] { 3, 4 })
		{
			Program.Start();
			output.GetStringBuilder().Clear();
			Play(level);
			// 0.3 s (18 frames) lets the second wave appear; 7 s (420 frames) must end the camera
			// and enemy intro.
			Do($"hit Enemy_{level}a 13", $"hit Enemy_{level}b 13", "wait 0.3");
			Assert.True(Shown("Wave_" + level) && Shown("CurrentCam") && Shown("NewEnemy") && !Shown("Complete"));
			Do("wait 7");
			Assert.True(!Shown("CurrentCam") && !Shown("NewEnemy"));
			Do($"hit Enemy_{level}w 13", "wait 1");
			Assert.True(Shown("Complete"));
			Assert.Equal(1, Count("Ad: AdMob interstitial"));
		}
	}

	[Fact]
	public void LevelFiveNeedsCompAndNoEnemyLeft()
	{
		Play(5);
		Do("hit Enemy_5a 13", "hit Enemy_5b 13", "wait 0.3");
		Assert.True(Shown("Wave_5a") && Shown("Wave_5b"));
		// Enemy_5w2 sets Comp, but Enemy_5w1 is still alive, so the level must not complete yet.
		Do("hit Enemy_5w2 13", "wait 1");
		Assert.Equal("true", PlayerPrefs.GetString("Comp"));
		Assert.False(Shown("Complete"));
		Do("hit Enemy_5w1 13", "wait 1");
		Assert.True(Shown("Complete"));
		Assert.Equal(1, Count("Ad: AdMob interstitial"));
	}

	[Fact]
	public void PauseHidesTheControlsAndResumeRestoresThem()
	{
		Play(1);
		Do("click PauseBtn");
		Assert.True(Shown("PausePanel") && Shown("NewCam") && !Shown("Joystick") && !Shown("PauseButton"));
		Assert.Equal(1, Count("Ad: AdMob interstitial"));
		// Set by hand so the test can see ResumeBtn put the scale back to 1; at 0, frames do not
		// advance the clock.
		Time.timeScale = 0;
		Do("click ResumeBtn");
		Assert.True(!Shown("PausePanel") && !Shown("NewCam") && Shown("Joystick") && Shown("PauseButton"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheGameAndHomeLoadsTheMenu()
	{
		Play(1);
		// Restart rebuilds the scene, so the hit enemy's bar is back at 0. Restart and Home each
		// print one AdMob line.
		Do("hit Enemy_1a", "click Restart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0f, Bar("Enemy_1a").localPosition.x);
		Do("click Home");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shown("MenuButtons"));
		Assert.Equal(2, Count("Ad: AdMob interstitial"));
	}

	[Fact]
	public void NextUnlocksTheNextLevelAndOpensItOnTheMenu()
	{
		Do("click Play", "click LevelsButton 1", "click LevelStart", "hit Enemy_1a 13", "hit Enemy_1b 13", "wait 1", "click NextButton");
		Assert.Equal(2, PlayerPrefs.GetInt("level1"));
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shown("LevelImage_2") && StartOn);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		// From level 5 there is no level 6, yet the test expects Next to return to the level
		// screen and store 6 under "level".
		Play(5);
		Do("click NextButton");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shown("LevelScreen"));
		Assert.Equal(6, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void HarmlessMistakesChangeNothing()
	{
		// This calls LevelStart directly, skipping Click's interactable check. With the level
		// screen hidden, it must neither show Loading nor change scene.
		GameObject.Find("Manager").GetComponent<MenuManager>().LevelStart();
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Menu("Loading").gameObject.activeSelf);
		Play(1);
		// A collision that leaves out the player must leave the enemy's bar untouched.
		Engine.Collide(GameObject.Find("Wall"), GameObject.Find("Enemy_1a"));
		Assert.Equal(0f, Bar("Enemy_1a").localPosition.x);
		Assert.Equal(1f, Bar("Enemy_1a").localScale.x);
	}
}
