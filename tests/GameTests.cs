/*
 * Each test starts a scene through Program.Start, drives it with the same commands that play/
 * reads from input, and checks both the printed lines and state read directly from Engine.objects,
 * PlayerPrefs and the scripts' statics. The constructor redirects standard output into a
 * StringWriter and resets saved keys, time scale and static fields. This matters because the
 * scripts keep their game state in statics, which would otherwise carry over from one test to the
 * next. Then returns only what was printed since its last call, so each assertion sees the output
 * of its own commands alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Plays each scene's buttons and the game's rules through the scenes and commands of play/.</summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>A fresh start of the game: no saved keys, time running, every static of the scripts at its default.</summary>
	public GameTests()
	{
		Console.SetOut(output);
		// Scripts' print writes to standard error, so discarding it keeps the captured output
		// limited to the game's own lines.
		Console.SetError(TextWriter.Null);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// Constants are skipped because they cannot be set. Value-type fields get their default (0
		// or false) and reference fields get null.
		foreach (var field in typeof(moveme).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral))
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
	}

	string Play(int scene, params string[] commands)
	{
		// Start loads the scene and runs its first frame, so the returned text begins with that
		// scene's line.
		Program.Start(scene);
		return Then(commands);
	}

	/// <summary>Runs the commands in the scene that is on, and returns what was printed since the last call.</summary>
	string Then(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
		var printed = output.ToString();
		// Clearing the buffer here means the next call returns only new lines.
		output.GetStringBuilder().Clear();
		return printed;
	}

	static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);
	/// <summary>
	/// Unlike Shown and Program.Find, this also finds inactive objects. When nothing matches it
	/// gives null, and At then throws.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
	static Vector3 At(string name) => Find(name).transform.position;
	/// <summary>
	/// This counts whole lines only: (?m) anchors each line, and Escape keeps dots literal, so
	/// "image loadingbar: 0.4" does not match "0.45".
	/// </summary>
	static int Count(string printed, string line) => Regex.Matches(printed, "(?m)^" + Regex.Escape(line) + "$").Count;

	[Fact]
	public void LoadingScreenHoldsAtFourTenthsForOneSecondThenLoadsTheMenu()
	{
		// The start frame plus 27 waited frames make 28/30 ≈ 0.93 s, so the menu must not load
		// yet; three more frames bring the total to 31/30 ≈ 1.03 s.
		var printed = Play(0, "wait 0.9", "look");
		Assert.Equal(1, Count(printed, "ad ShowInterstitial"));
		Assert.Equal(1, Count(printed, "image loadingbar: 0.4"));
		Assert.DoesNotContain("scene 1", printed);
		Assert.Contains("scene 1", Then("wait 0.1"));
	}

	[Fact]
	public void MainMenuButtons()
	{
		var printed = Play(1, "press RateBtn", "press MoreBtn", "press ShareBtn", "press showquit");
		Assert.Equal(3, Count(printed, "sound click"));
		Assert.Equal(2, Regex.Matches(printed, "(?m)^open https://play.google.com/store/apps/").Count);
		Assert.Equal(1, Count(printed, "ad ShowStartApp"));
		Assert.True(Shown("quitpanel") && Shown("removeads"));
		Then("press hidequit");
		Assert.False(Shown("quitpanel"));
		Find("menu").GetComponent<MoodyGUI>().showLoading = true;
		// Setting the field directly and running one frame lets OnGUI draw the loading texture.
		Assert.Contains("gui: texture loading", Then("wait 0.04", "look"));
		// Comparing the whole output checks the order as well as the presence: sound, then ad,
		// then quit.
		Assert.Equal("sound click\nad ShowStartApp\nquit\n", Then("press QuitBtn"));
		Assert.Equal("sound click\nscene 2\n", Then("press PlayBtn"));
	}

	[Fact]
	public void LevelSelectStartsWithLevelOneOpenAndLoadsLevels()
	{
		Play(2);
		// Opening level select with no saved keys is expected to write locker = 1.
		Assert.Equal(1, PlayerPrefs.GetInt("locker"));
		Assert.True(Shown("level2") && Shown("level10") && Shown("unlockall") && !Shown("loadingpanel"));
		Assert.Equal("ad ShowInterstitial\nscene 4\n", Then("press loadlevel 4"));
		// Replaying scene 2 reloads it first, so its line leads the output.
		Assert.Equal("scene 2\nad ShowStartApp\nscene 1\n", Play(2, "press back"));
	}

	[Fact]
	public void LevelLocksOpenAsLockerRises()
	{
		// With locker = 3, buttons level2 and level3 are expected hidden and level4 shown; the
		// unlock-all button goes at 9, and level10 goes at 10.
		PlayerPrefs.SetInt("locker", 3);
		Play(2);
		Assert.True(!Shown("level2") && !Shown("level3") && Shown("level4") && Shown("unlockall"));
		PlayerPrefs.SetInt("locker", 9);
		Play(2);
		Assert.True(!Shown("level9") && Shown("level10") && !Shown("unlockall"));
		PlayerPrefs.SetInt("locker", 10);
		Play(2);
		Assert.False(Shown("level10"));
	}

	[Fact]
	public void LevelStartsWithItsObjective()
	{
		PlayerPrefs.SetInt("TotalScore", 5);
		var printed = Play(4, "look");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalScore"));
		// Scene 4 is level k = 2, so Level gives 3·2 bullets, 10+5·2 seconds and 2 enemies.
		Assert.Equal((6, 20, 2), (gamecontroller.number_ofbullets, gamecontroller.timer_total, gamecontroller.enemy_total));
		Assert.Contains("text timer: 20\n", printed);
		Assert.Contains("image joystick: 1 off", printed);
		Assert.Equal("ad ShowStartApp\n", Then("press nextimage"));
		Assert.True(Shown("ok") && Shown("objectiveimage") && !Shown("next") && !Shown("instruction"));
		printed = Then("press objective", "wait 1", "look");
		Assert.False(Shown("objectivepanel"));
		Assert.Contains("text timer: 19\n", printed);
		Assert.Contains("image joystick: 1\n", printed);
		Assert.Contains("gui: texture fishScoreBG, label 0\n", printed);
	}

	[Fact]
	public void ThirdPersonControls()
	{
		// Crouching lasts 31 frames (the press frame plus 30) at 2/30 units each, so the diver
		// drops about 2.07, to y ≈ -7.07; the release frame already sees the flag cleared.
		Play(3, "press objective", "press CrouchPressDown", "wait 1", "press CrouchPressUp");
		Assert.True(At("diver").y < -7);
		Then("press JumpPressDown", "wait 1", "press JumpPressUp");
		// Rising for the same 31 frames undoes the dive, so y returns to -5 within three decimals.
		Assert.Equal(-5, At("diver").y, 3);
		// With the time scale at 0 the waited frames have zero deltaTime, so only the pause's ad
		// line is printed.
		Assert.Equal("ad ShowUnityAdd\n", Then("press PauseBtn", "wait 1"));
		Assert.True(Shown("pausepanel") && !Shown("gamepanel") && Time.timeScale == 0);
		Then("press ResumePressed");
		Assert.True(!Shown("pausepanel") && Shown("gamepanel") && Time.timeScale == 1);
		var printed = Then("press PauseBtn", "press RestartPressed", "press objective", "wait 1", "look");
		Assert.Contains("scene 3", printed);
		// The restarted level 1 begins at 15 s, and one second after the objective it shows 14.
		Assert.Contains("text timer: 14\n", printed);
		Assert.Contains("scene 1", Then("press PauseBtn", "press HomePressed", "wait 1.1"));
	}

	[Fact]
	public void DepthGaugeFollowsTheDiverUnderwaterOnly()
	{
		var printed = Play(3, "press objective", "look");
		Assert.Contains("slider depthslider: -5\n", printed);
		Assert.Contains("text depth: 15 ft.\n", printed);
		// Rising for 91 frames lifts the diver about 6.07 units, from -5 to about +1, which is
		// above the surface.
		Then("press JumpPressDown", "wait 3");
		Assert.False(Shown("depthslider"));
		Play(3, "press PauseBtn");
		Assert.False(Shown("depthslider"));
	}

	[Theory]
	[InlineData(-1.234f, "3.69 ft.")]
	[InlineData(-0.99f, "0 ft.")]
	public void DepthTextRoundsToTwoPlacesAndReadsZeroAboveMinusOne(float y, string shown)
	{
		Play(3);
		// The position is set directly, and one frame later the scripts rewrite the depth text.
		Find("diver").transform.position = new Vector3(0, y, 0);
		Assert.Contains("text depth: " + shown + "\n", Then("wait 0.04", "look"));
	}

	[Fact]
	public void CameraViewsSwitchAndHideTheJoystick()
	{
		var printed = Play(3, "press objective", "press CamViewChange", "look");
		Assert.True(Shown("sniper") && !Shown("tpscamera"));
		Assert.Contains("image joystick: 1 off", printed);
		// The tap's own frame presses btnCam, and the waited frame lets the scripts show the
		// switched view.
		printed = Then("tap btnCam", "wait 0.04", "look");
		Assert.True(!Shown("sniper") && Shown("tpscamera"));
		Assert.Contains("image joystick: 1\n", printed);
	}

	[Fact]
	public void SniperFiresWhileBulletsLastAndScopes()
	{
		// Level 1 has 3 bullets, so the fourth tap fires nothing. Aiming at cube3, which lies
		// above the diver, keeps the shots away from enemy1.
		Play(3, "press objective", "press CamViewChange", "aim cube3", "tap btnFire", "tap btnFire", "tap btnFire", "tap btnFire");
		Assert.Equal(3, Engine.objects.Count(o => o.name == "bullet(Clone)"));
		Assert.Contains("camera: fov 20, far 400\n", Then("tap btnScope", "look"));
		Assert.False(Shown("underseacloth"));
		Assert.Contains("camera: fov 60, far 400\n", Then("tap btnScope", "look"));
		Assert.True(Shown("underseacloth"));
		// Sinking for 91 more frames brings the diver to about y = -11.07. That puts the sniper
		// within 10.3 of the water's centre at y = -20, so the water trigger is entered.
		Assert.Contains("camera: fov 20, far 100\n", Then("press CrouchPressDown", "wait 3", "tap btnScope", "look"));
		Assert.Equal("ad ShowUnityAdd\n", Then("tap btnPause"));
		Assert.True(!Shown("sniper") && Shown("pausepanel") && MoodyControlsTPS.ispaused && Time.timeScale == 0);
	}

	[Fact]
	public void FirstPersonPauseOverlayResumesRestartsAndGoesHome()
	{
		Play(3, "press CamViewChange");
		// The pause flag and time scale are set directly, so the test reaches the first-person
		// overlay without its pause button.
		MoodyControlsFPS.isPauseFPS = true;
		Time.timeScale = 0;
		Assert.Contains("texture pauseBG, button btnResume, button btnRestart, button btnMain", Then("wait 0.04", "look"));
		Then("tap btnResume");
		Assert.True(!MoodyControlsFPS.isPauseFPS && Time.timeScale == 1);
		MoodyControlsFPS.isPauseFPS = true;
		Time.timeScale = 0;
		Assert.Contains("scene 3", Then("tap btnRestart"));
		Assert.Equal(1, Time.timeScale);
		Then("press CamViewChange");
		MoodyControlsFPS.isPauseFPS = true;
		Time.timeScale = 0;
		Assert.Contains("scene 0", Then("tap btnMain"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EnemiesPatrolChaseOnTheFirstHitAndReachTheDiver()
	{
		Play(3, "wait 2");
		var x = At("enemy1").x;
		Assert.True(x < -1.5f);
		Then("wait 2");
		Assert.True(At("enemy1").x > x);
		// One hit is expected to turn enemy1 from its patrol toward the diver, who is at z = 0.
		Then("press objective", "press CamViewChange", "aim enemy1", "tap btnFire", "wait 1");
		Assert.True(At("enemy1").z < 9.5f);
		Then("wait 6");
		Assert.True(Shown("losepanel") && !Shown("sniper"));
	}

	[Fact]
	public void TouchingTheCube3AreaSendsAChasingEnemyBackToItsPatrol()
	{
		// Rising for 61 frames lifts the diver about 4.07 units, to y ≈ -0.93, inside cube3's
		// sphere around y = -1, so the chasing enemy reaches that trigger before the diver.
		Play(3, "press objective", "press CamViewChange", "aim enemy1", "tap btnFire", "press JumpPressDown", "wait 2", "press JumpPressUp", "wait 8");
		Assert.False(Shown("losepanel"));
		Assert.True(Vector3.Distance(At("enemy1"), At("diver")) > 8);
	}

	[Fact]
	public void KillingTheLevelTargetWinsAndUnlocksTheNextLevel()
	{
		var printed = Play(3, "press objective", "press CamViewChange", "aim enemy1", "tap btnFire", "wait 1", "tap btnFire", "wait 1", "look");
		Assert.False(Shown("enemy1"));
		Assert.Contains("blood(Clone)", printed);
		Assert.True(Shown("wonpanel") && !Shown("sniper") && !Shown("losepanel"));
		Assert.Equal(1, Count(printed, "ad ShowHeyzappAmob"));
		Assert.Equal(2, PlayerPrefs.GetInt("locker"));
		Play(2);
		Assert.True(!Shown("level2") && Shown("level3"));
	}

	[Fact]
	public void EachLevelUnlocksTheNextOneButTheLast()
	{
		// Locker is set to 5 before each level, and TotalScore is set to that level's enemy count
		// k to force a win. The test expects locker to become k+1, even below 5 as in scenes 3 to
		// 5, except at scene 12.
		for (int scene = 3; scene <= 12; scene++)
		{
			PlayerPrefs.SetInt("locker", 5);
			Play(scene);
			PlayerPrefs.SetInt("TotalScore", scene - 2);
			Then("wait 0.04");
			Assert.Equal(scene == 12 ? 5 : scene - 1, PlayerPrefs.GetInt("locker"));
		}
	}

	[Fact]
	public void CountdownHoldsWhilePausedAndLosesAtZeroWithOneAd()
	{
		// Two paused seconds must not count, so after resuming the timer still reads 15.
		Assert.Contains("text timer: 15\n", Play(3, "press objective", "press PauseBtn", "wait 2", "press ResumePressed", "look"));
		// A further 13.9 s (417 frames) must not yet reach zero, while 2 s more must.
		Then("wait 13.9");
		Assert.False(Shown("losepanel"));
		var printed = Then("wait 2");
		Assert.True(Shown("losepanel") && !Shown("sniper") && !Shown("gamepanel"));
		Assert.Equal(1, Count(printed, "ad ShowHeyzappAmob"));
	}

	[Fact]
	public void RemovedAdsSkipEveryAdCall()
	{
		// With removeAds set, each path that asks for an ad elsewhere in these tests is run again,
		// and no line beginning with "ad " may appear.
		PlayerPrefs.SetInt("removeAds", 1);
		var printed = Play(0) + Play(1, "press showquit", "press QuitBtn");
		Assert.False(Shown("removeads"));
		printed += Play(2, "press loadlevel 3") + Play(2, "press back")
			+ Play(3, "press nextimage", "press PauseBtn", "press ResumePressed", "press CamViewChange", "tap btnPause")
			+ Play(3, "press objective", "wait 16") + Play(3);
		// In level 1 a TotalScore of 1 matches the single enemy, so the next frame wins without a
		// shot.
		PlayerPrefs.SetInt("TotalScore", 1);
		printed += Then("wait 0.04");
		Assert.True(Shown("wonpanel"));
		Assert.DoesNotMatch("(?m)^ad ", printed);
	}

	[Fact]
	public void AdTestScreenAsksEachNetworkAndRestarts()
	{
		// The exact output fixes the order of the four ad requests, and the trailing scene line
		// shows that Restart reloads scene 13.
		Assert.Equal("scene 13\nad ShowUnityAdd\nad ShowInterstitial\nad ShowHeyzappadd\nad ShowStartApp\nscene 13\n",
			Play(13, "press tst_unity", "press tst_Admob", "press tst_hyzapp", "press tst_startapp", "press Restart"));
	}
}
