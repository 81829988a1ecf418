/*
 * Tests that drive the game through a text command interface: each test clears all static state,
 * starts the program, then sends commands through Program.Run. The commands are clicks, key
 * presses, waits, drives, coins, crashes and landings. The tests then check the captured console
 * output, the engine's object list, the camera, PlayerPrefs and the shared StaticVariables. All
 * output goes to one StringWriter, and Run clears it before each batch, so a Run result holds only
 * that batch while output.ToString() before any Run still holds the start-up lines. Parallel runs
 * are disabled because every piece of shared state is static.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the start's scenes, prefabs and commands.</summary>
public class GameTests
{
	/// <summary>
	/// Installed as Console.Out in the constructor, so start-up output stays readable until the
	/// first Run clears it.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	// Each test starts the game anew: the static state of the scripts, the engine and the start is set back.
	public GameTests()
	{
		// Covers every type in the assemblies of StaticVariables and Program, skipping open
		// generic types because their static fields cannot be set without type arguments.
		foreach (var type in typeof(StaticVariables).Assembly.GetTypes().Concat(typeof(Program).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters))
		{
			// Only writable statics are reset, skipping constants and readonly fields; value types
			// get their default instance and references get null, and then the type initializer
			// runs the field initializers again.
			foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			// The static constructor's body, called directly: reflection would not run it twice.
			if (type.TypeInitializer != null)
				unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
		}
		// The redirect comes before Program.Start so that start-up messages such as the ad
		// requests land in output.
		Console.SetOut(output);
		Program.Start();
	}

	/// <summary>
	/// Runs the commands in order and returns only the text they wrote, because the builder is
	/// cleared first.
	/// </summary>
	string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (var command in commands)
			Program.Run(command);
		return output.ToString();
	}

	/// <summary>
	/// Sets levelNo between the race click and the help click, and the help click is what starts
	/// the level, so this number is the one that loads.
	/// </summary>
	void Play(int level)
	{
		Run("click raceBtnScript");
		StaticVariables.levelNo = level;
		Run("click helpBtnScript");
	}

	/// <summary>
	/// Yields null both when no object has the name and when it exists but is inactive in the
	/// hierarchy.
	/// </summary>
	static GameObject Shown(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	/// <summary>
	/// Reads the sprite name on the camera's first child; the backdrop tests compare it with "bg"
	/// plus an index.
	/// </summary>
	static string Backdrop() => Camera.main.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite.name;
	/// <summary>
	/// Null whenever no level object is held, as in the gap between a level's end and the next
	/// load.
	/// </summary>
	static string Level() => StaticVariables.levelObject == null ? null : StaticVariables.levelObject.name;

	[Fact]
	public void MenuStartsLandscapeWithAdsAndEscapeReloadsIt()
	{
		// Reads the start-up text directly, since no Run has cleared it yet; the "\n" requires the
		// two ad lines to be adjacent and in this order.
		Assert.Contains("ad: interstitial requested\nad: banner requested at Bottom", output.ToString());
		Assert.Equal("(-17.9, -0.9892097, -10)", Camera.main.transform.position.ToString());
		Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
		// Escape on the menu reloads it, so the exit dialog opened by the first click is gone
		// afterwards.
		Run("click exitBtnScript", "key escape");
		Assert.Null(Shown("Exit Dialog"));
	}

	[Fact]
	public void RaceLoadsTheGameSceneWithClickAndInterstitial()
	{
		// The click sound must be written directly before the interstitial.
		Assert.Contains("sound: click\nad: interstitial shown", Run("click raceBtnScript"));
		Assert.Equal(1, Engine.scene);
		Assert.NotNull(Shown("Help Dialog"));
	}

	[Fact]
	public void BikeChoiceStoresTheChosenBike()
	{
		Run("click bikeBtnScript");
		Assert.NotNull(Shown("Bike Selection"));
		Assert.Null(Shown("Main Dialog"));
		Run("click backBtnScript");
		Assert.Null(Shown("Bike Selection"));
		Run("click bikeBtnScript", "click bike4BtnScript");
		// The fourth bike button stores 3, so the stored value is zero-based.
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables.bikeKey));
		Assert.NotNull(Shown("Main Dialog"));
		// Select stores the browsed bike, here 1, which replaces the 3 stored above, and it closes
		// the selection screen.
		Run("click bikeBtnScript", "click nextBikeBtnScript", "click nextBikeBtnScript", "click previousBikeBtnScript", "click selectBtnScript");
		Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables.bikeKey));
		Assert.Null(Shown("Bike Selection"));
	}

	[Fact]
	public void SettingsShowTheAboutScreen()
	{
		Run("click SettingBtnScript");
		Assert.Null(Shown("Main Dialog"));
		Assert.NotNull(Shown("About Screen"));
		// GUI.drawn records the immediate-mode calls in order: the texture, the scroll view, the
		// label, then the end of the scroll view.
		Assert.Equal("texture about (0, 0, 1280, 720)", GUI.drawn[0]);
		Assert.StartsWith("scroll view (0, 0, 1260, 720)", GUI.drawn[1]);
		// Newlines are replaced so that the pattern's .* can span a label that has several lines.
		Assert.Matches("^label .* size 24: .*apps@studio.example.$", GUI.drawn[2].Replace("\n", " "));
		Assert.Equal("end of scroll view", GUI.drawn[3]);
	}

	[Fact]
	public void RateAndMoreOpenTheStore()
	{
		var opened = Run("click rateBtnScript", "click moreBtnScript");
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.", opened);
		Assert.Contains("open URL https://play.google.com/store/search?q=pub%3AExample%20Studio", opened);
	}

	[Fact]
	public void ShareSendsTheStoreLink()
	{
		// The "?" is escaped because Assert.Matches reads the string as a regular expression.
		Assert.Matches("share: setAction android.intent.action.SEND, setType text/plain, android.intent.extra.SUBJECT .+, "
			+ "android.intent.extra.TEXT https://play.google.com/store/apps/details\\?id=com.example.", Run("click shareGame"));
	}

	[Fact]
	public void ExitAsksThenQuits()
	{
		Run("click exitBtnScript");
		Assert.NotNull(Shown("Exit Dialog"));
		Run("click noBtnScript");
		Assert.Null(Shown("Exit Dialog"));
		Assert.Contains("quit", Run("click exitBtnScript", "click yesBtnScript"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HelpStartsTheLevelOnce()
	{
		Run("click raceBtnScript");
		// Speed is preset to "t" so the test can show that starting the level resets it to "s".
		StaticVariables.isSpeed = "t";
		Run("click helpBtnScript", "wait 1");
		Assert.Null(Shown("Help Dialog"));
		Assert.Equal("s", StaticVariables.isSpeed);
		Assert.Equal("Level1(Clone)", Level());
		// Even after the wait, the level prefab exists only once.
		Assert.Single(Engine.objects, o => o.name == "Level1(Clone)");
	}

	[Fact]
	public void EscapeOnHelpShowsLevelSelection()
	{
		Run("click raceBtnScript", "key escape");
		Assert.Null(Shown("Help Dialog"));
		Assert.Equal(115, Shown("Level Selection").GetComponent<GUIText>().fontSize);
	}

	[Fact]
	public void LevelStartRunsTimeClearsLeftoverParticlesAndIdles()
	{
		Run("click raceBtnScript");
		// Unity's overloaded == treats a destroyed object as null, so the check below shows the
		// level start destroyed this leftover particle; timeScale 0 shows the start sets it back
		// to 1.
		var leftover = UnityEngine.Object.Instantiate(Resources.Load("Partical"));
		Time.timeScale = 0;
		var started = Run("click helpBtnScript");
		Assert.True(leftover == null);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(50, StaticVariables.cameraEndPoint);
		Assert.Contains("sound: idle", started);
	}

	[Fact]
	public void LevelsPastFifteenKeepTheCoinTotalAndTimeLimit()
	{
		Play(5);
		Assert.Equal((14, 41), (StaticVariables.totalCoin, StaticVariables.levelTime));
		// Level 16 leaves the coin total and time limit as level 5 set them, 14 and 41.
		StaticVariables.levelNo = 16;
		Run("click replayBtnScript", "wait 2.1");
		Assert.Equal("Level16(Clone)", Level());
		Assert.Equal((14, 41), (StaticVariables.totalCoin, StaticVariables.levelTime));
	}

	[Fact]
	public void DriveControlsSetTheSpeed()
	{
		Play(1);
		// Cleared first so that the stop click setting it back to true can be observed.
		StaticVariables.isBikeIdol = false;
		Assert.Contains("sound: engine", Run("click farwardBtnScript"));
		Assert.Equal("t", StaticVariables.isSpeed);
		Run("click backwardBtnScript");
		Assert.Equal("f", StaticVariables.isSpeed);
		Run("click stopRace");
		Assert.Equal("s", StaticVariables.isSpeed);
		Assert.True(StaticVariables.isBikeIdol);
		Assert.False(Shown("Drive Controls").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void CameraFollowsTheBodyWithinTheLevel()
	{
		Play(1);
		// After driving to x 10 and one short wait, the camera's x follows the bike.
		Run("drive 10", "wait 0.1");
		Assert.Equal("(10, -0.9892097, -10)", Camera.main.transform.position.ToString());
		// Moving the followed body directly shows the camera copies both x and y and keeps z at
		// -10.
		StaticVariables.camFellowBody.position = new Vector3(20, 3, 0);
		Run("wait 0.1");
		Assert.Equal("(20, 3, -10)", Camera.main.transform.position.ToString());
		// Positions beyond the level's ends, 60 past and -18 before, leave the camera where it
		// was.
		Run("drive 60", "wait 0.1", "drive -18", "wait 0.1");
		Assert.Equal("(20, 3, -10)", Camera.main.transform.position.ToString());
	}

	[Fact]
	public void CoinsCountWithSoundAndParticle()
	{
		Play(1);
		Assert.Contains("sound: coin", Run("coin"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Partical"));
		Run("coin", "wait 0.7");
		// The counter is padded to two digits, and after 0.7 s the coin particles are gone.
		Assert.Equal("02", Shown("Coin Text").GetComponent<Text>().text);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Partical"));
	}

	[Fact]
	public void ACoinCountsOnceAndNoneAfterABlast()
	{
		Play(1);
		var coin = StaticVariables.levelObject.GetComponentsInChildren<Coin_Script>()[0].gameObject;
		// Triggering the same coin twice counts it once.
		coin.SendMessage("OnTriggerEnter2D", null);
		coin.SendMessage("OnTriggerEnter2D", null);
		Assert.Equal(1, StaticVariables.coinCounter);
		// Once the bike has crashed, a further coin is not counted.
		Run("crash", "coin");
		Assert.Equal(1, StaticVariables.coinCounter);
		Assert.Equal("01", Shown("Coin Text").GetComponent<Text>().text);
	}

	[Fact]
	public void FrontTireOnTheRoadGrounds()
	{
		Play(1);
		Run("land");
		Assert.True(StaticVariables.grounded);
	}

	[Fact]
	public void PassingTheDistanceCompletesTheLevel()
	{
		Play(1);
		StaticVariables.isSpeed = "t";
		Assert.Contains("sound: clear", Run("drive 200"));
		Assert.Equal("s", StaticVariables.isSpeed);
		// Completing level 1 writes exactly these three keys, in this order.
		Assert.Equal(new[] { "Current1", "Best1", "Star1" }, PlayerPrefs.values.Keys);
		Assert.Null(Shown("Complete Dialog"));
		// The complete dialog appears only after about two seconds, together with an interstitial.
		Assert.Contains("ad: interstitial shown", Run("wait 2.1"));
		Assert.NotNull(Shown("Complete Dialog"));
		// With no unlocked list stored, completing level 1 appends ",2".
		Assert.Equal(",2", PlayerPrefs.GetString("Level"));
		Assert.Null(Level());
	}

	[Fact]
	public void CrashShowsTheFailDialog()
	{
		Play(3);
		Run("crash");
		Assert.Equal("Level3(Clone)", Level());
		Assert.Contains("ad: interstitial shown", Run("wait 2.1"));
		Assert.Null(Level());
		Assert.Equal(new[] { "Level 3", "Score 0" }, Shown("Fail Dialog").GetComponentsInChildren<Text>().Select(t => t.text));
		Assert.All(Shown("Fail Dialog").GetComponentsInChildren<Text>(), t => Assert.Equal(38, t.fontSize));
	}

	[Fact]
	public void PauseAndResume()
	{
		Play(1);
		Run("click pauseBtnScript");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Shown("Pause Dialog"));
		Run("click resumeBtnScript");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Shown("Pause Dialog"));
		Run("key escape");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Shown("Pause Dialog"));
	}

	[Theory]
	[InlineData("click nextBtnScript", "level Level2(Clone)")]
	[InlineData("click replayBtnScript", "level Level1(Clone)")]
	[InlineData("drive 200", "shown: Complete Dialog")]
	public void PauseFreezesTheTwoSecondWaits(string command, string result)
	{
		Play(1);
		// Five seconds of waiting while paused do not run out the two-second delay, while 2.1
		// seconds after resuming do.
		Assert.DoesNotContain(result, Run(command, "click pauseBtnScript", "wait 5"));
		Assert.Contains(result, Run("click resumeBtnScript", "wait 2.1"));
	}

	[Theory]
	[InlineData("click nextBtnScript")]
	[InlineData("click continueBtnScript")]
	public void NextAndContinueRunTheFollowingLevel(string command)
	{
		Play(1);
		Run("drive 40", "wait 0.1", "drive 200", "wait 2.1", command);
		Assert.Equal(2, StaticVariables.levelNo);
		// Moving to the next level puts the camera back at x -17.8 before the level loads.
		Assert.Equal(-17.8f, Camera.main.transform.position.x);
		Assert.Null(Level());
		Run("wait 2.1");
		Assert.Equal("Level2(Clone)", Level());
	}

	[Fact]
	public void PastLevelThirtyComesComingSoon()
	{
		Play(30);
		Run("drive 200", "wait 2.1", "click nextBtnScript", "wait 2.1");
		// There is no level 31, so the coming-soon dialog is instantiated and held as the level
		// object.
		Assert.Equal("ComingSoon Dialog(Clone)", Level());
	}

	/// <summary>
	/// The rows show that the help click and the next button pick backdrops differently: at 31 the
	/// buttons give bg5 but help gives bg0, and at 32 both give bg0.
	/// </summary>
	[Theory]
	[InlineData(5, 0, 0)]
	[InlineData(10, 1, 1)]
	[InlineData(15, 2, 2)]
	[InlineData(20, 3, 3)]
	[InlineData(21, 4, 4)]
	[InlineData(30, 5, 5)]
	[InlineData(31, 5, 0)]
	[InlineData(32, 0, 0)]
	public void BackdropFollowsTheLevel(int level, int byButtons, int byHelp)
	{
		Play(level);
		Assert.Equal("bg" + byHelp, Backdrop());
		// The camera's second child is active only from level 21 on.
		Assert.Equal(level >= 21, Camera.main.transform.GetChild(1).gameObject.activeInHierarchy);
		// Set one lower so that the next click moves to level itself.
		StaticVariables.levelNo = level - 1;
		Run("click nextBtnScript");
		Assert.Equal("bg" + byButtons, Backdrop());
	}

	[Fact]
	public void ReplayRunsTheSameLevelAgain()
	{
		Play(2);
		Run("coin", "click replayBtnScript");
		Assert.Null(Level());
		Assert.Equal(0, StaticVariables.coinCounter);
		Run("wait 2.1");
		Assert.Equal("Level2(Clone)", Level());
	}

	[Fact]
	public void MenuLeavesThePausedGame()
	{
		Play(1);
		Run("click pauseBtnScript");
		Assert.Contains("ad: interstitial shown", Run("click menuBtnScript"));
		Assert.Equal(0, Engine.scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(StaticVariables.isPause || StaticVariables.pusDialog);
		Assert.NotNull(Shown("Main Dialog"));
	}

	[Fact]
	public void ScoreCountsSecondsAndCoinsAndBestKeepsTheHighest()
	{
		Play(1);
		Run("coin", "wait 5.5", "drive 200");
		// One coin and 5.5 seconds give 1095.
		Assert.Equal("1095", PlayerPrefs.GetString("Current1"));
		Run("wait 2.1", "click replayBtnScript", "wait 2.1", "click pauseBtnScript", "wait 20", "click resumeBtnScript", "wait 10.5", "drive 200");
		// The 20 paused seconds are not counted; Best keeps 1095 because it beats 990.
		Assert.Equal("990", PlayerPrefs.GetString("Current1"));
		Assert.Equal("1095", PlayerPrefs.GetString("Best1"));
	}

	[Theory]
	[InlineData(13, 0, 3)]
	[InlineData(11, 0, 2)]
	[InlineData(10, 0, 1)]
	[InlineData(13, 18, 1)]
	public void StarsCountCoinsAgainstTheTotalAndTimeAgainstTheLimit(int coins, int seconds, int stars)
	{
		Play(1);
		// In these rows, 13 coins in 0 s give three stars, 11 give two and 10 give one, while 18
		// seconds drop 13 coins to one star.
		Run(Enumerable.Repeat("coin", coins).Append("wait " + seconds).Append("drive 200").ToArray());
		Assert.Equal(stars, PlayerPrefs.GetInt("Star1"));
	}

	[Fact]
	public void CompletingALevelAgainKeepsTheUnlockedListFreeOfRepeats()
	{
		// Completing level 2 twice from "1,2" appends 3 only once.
		PlayerPrefs.SetString("Level", "1,2");
		Play(2);
		Run("drive 200", "wait 2.1", "click replayBtnScript", "wait 2.1", "drive 200", "wait 2.1");
		Assert.Equal("1,2,3", PlayerPrefs.GetString("Level"));
	}
}
