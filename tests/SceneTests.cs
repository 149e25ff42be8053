using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a scene of the example with its commands.
public class SceneTests
{
	static readonly string[] Guns = { gameEnum.GunNumber1, gameEnum.GunNumber2, gameEnum.GunNumber3, gameEnum.GunNumber4, gameEnum.GunNumber5 };
	/// <summary>
	/// xUnit creates a new instance for each test, so every test gets an empty writer, and the
	/// stub's Debug.Log writes into it through Console.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public SceneTests()
	{
		Console.SetOut(log);
		GoogleIAB.boughtInTest.Clear();
		Hit_Body.zombieCount = 0;
	}

	static void Play(string scene, params string[] commands)
	{
		Scenes.Build(scene);
		Run(commands);
	}

	/// <summary>
	/// Stops the test at the first command that reports failure.
	/// </summary>
	static void Run(params string[] commands) => Assert.All(commands, command => Assert.True(Program.Run(command)));
	/// <summary>
	/// Unlike GameObject.Find, this ignores the active flag, so hidden objects can still be
	/// inspected.
	/// </summary>
	static GameObject Get(string name) => Engine.scene.Find(thing => thing.name == name);
	static T Get<T>(string name) where T : Component => Get(name).GetComponent<T>();
	/// <summary>
	/// Counts log lines that begin with the text; two unpaid answers, for example, give 2.
	/// </summary>
	int Logged(string start) => log.ToString().Split(Environment.NewLine).Count(line => line.StartsWith(start));

	[Fact]
	public void LoadingTextGrowsAndStartsOverWhileTheLogosFade()
	{
		Play("Loading", "wait 0.1");
		TextMesh text = Get<TextMesh>("loadingTxt");
		Assert.Equal("Loading.", text.text);
		Assert.Equal(-18, Get("spinner").transform.eulerAngles.z);
		Assert.Equal(0, Get<GUITexture>("timuzlogo").alpha);
		Run("wait 1.1");
		Assert.Equal("Loading..", text.text);
		Run("wait 1");
		Assert.Equal("Loading.", text.text);
		Assert.Equal(0, Get<GUITexture>("plystore").alpha);
		Run("wait 2");
		Assert.Equal(1, Get<GUITexture>("timuzlogo").alpha);
	}

	[Fact]
	public void StoreAsksTheInventoryAndAnUnpaidPurchaseLeavesAllLocked()
	{
		// Both clicks land on Buy1 after the 2.2-second wait, and each gets an unpaid answer, so
		// nothing is unlocked.
		Play("Store", "wait 2.2", "click 300 80", "wait 0.1", "click 300 80", "wait 0.1");
		Assert.Equal(2, Logged("GoogleIAB answers purchaseProduct: unpaid"));
		Assert.True(Get("Buy1").activeInHierarchy);
		Assert.Equal("", PlayerPrefs.GetString("NoAds"));
		Run("click 50 550");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreHidesTheButtonsOfWhatIsOwnedAtStart()
	{
		// With all guns owned, 9 unlocked levels still show Buy3, while 10 hide it as well.
		Assert.Equal("False True True", ButtonsShown(0, "NoAds"));
		Assert.Equal("True False True", ButtonsShown(9, Guns));
		Assert.Equal("True False False", ButtonsShown(10, Guns));
	}

	static string ButtonsShown(int levels, params string[] owned)
	{
		Scenes.Build("Store");
		// The prefs are set after the build but before any command runs, so the scripts see them
		// from their first frame.
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, levels);
		foreach (string key in owned)
			PlayerPrefs.SetString(key, "true");
		Run("wait 0.1");
		return string.Join(" ", new[] { "Buy1", "Buy2", "Buy3" }.Select(button => Get(button).activeInHierarchy));
	}

	[Fact]
	public void StoreUnlocksWhatIsBoughtOneRequestAtATime()
	{
		// Owned before the scene starts, so the wait alone must unlock every gun key.
		GoogleIAB.boughtInTest.Add("com.galvidor.forestdinosaurhunt.unlockallguns");
		Play("Store", "wait 2.2");
		Assert.False(Get("Buy2").activeInHierarchy);
		Assert.All(Guns, gun => Assert.Equal("true", PlayerPrefs.GetString(gun)));
		GoogleIAB.boughtInTest.Add("com.galvidor.forestdinosaurhunt.noads");
		// The second click, on Buy2, comes while the first request is still open, and only one
		// purchase request may be logged.
		Run("click 300 80", "click 1000 80", "wait 0.1");
		Assert.Equal(1, Logged("GoogleIAB.purchaseProduct"));
		Assert.False(Get("Buy1").activeInHierarchy);
		Assert.Equal("true", PlayerPrefs.GetString("NoAds"));
	}

	[Fact]
	public void TargetPopupPausesUntilItsCloseButtonIsClicked()
	{
		// The early click and the wait must not produce any line that starts with Null.
		Play("Target", "click 10 10", "wait 2.1", "click 10 10");
		Assert.Equal(0, Logged("Null"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get("GunView").activeInHierarchy);
		Run("click 1050 600");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.False(Get("Target").activeInHierarchy);
		Assert.True(Get("GunView").activeInHierarchy);
	}

	[Fact]
	public void SpaceSwitchesTheAiOn()
	{
		Play("Hunt", "wait 0.1");
		Behaviour[] ai = { Get<FreeAI>("Dino"), Get<DistanceActive>("Dino"), Get<AICount>("Dino") };
		Assert.All(ai, script => Assert.False(script.enabled));
		Run("key Space");
		Assert.All(ai, script => Assert.True(script.enabled));
	}

	[Fact]
	public void OnlyBulletsAreCountedAsHits()
	{
		Play("Hunt", "hit Dino");
		// A collision with a non-bullet object sent directly must leave both the log and the count
		// at one hit.
		Get("Dino").SendMessage("OnCollisionEnter", new Collision(Get("Capsule")));
		Assert.Equal(1, Logged("hit"));
		Assert.Equal(1, Hit_Body.zombieCount);
	}

	[Fact]
	public void KillCamFollowsTheEnemyUntilTheThirdHitThenFliesToDieCam()
	{
		Play("Hunt", "hit Dino", "hit Dino", "wait 1");
		Transform cam = Get("KillCam").transform;
		Assert.Equal(0.2f, Time.timeScale);
		Assert.InRange(cam.position.y, 2, 2.5f);
		Assert.Equal(0, cam.eulerAngles.y);
		float away = Vector3.Distance(cam.position, Get("DieCam").transform.position);
		Run("hit Dino", "wait 3");
		// After the third hit and 3 seconds, the camera must have covered at least half of its
		// earlier distance to DieCam.
		Assert.InRange(Vector3.Distance(cam.position, Get("DieCam").transform.position), 0, away / 2);
		Assert.True(cam.eulerAngles.y < 0);
	}

	[Fact]
	public void DeathCamFliesForTwoSecondsOfGameTimeThenGoesBack()
	{
		Play("Hunt", "wait 5");
		Transform cam = Get("DeathCam").transform;
		Assert.True(cam.position.x > 0);
		Run("wait 6");
		// The 11 seconds in total outlast the flight, so the camera is back at its start and
		// switched off.
		Assert.Equal(Status.startpos, cam.position);
		Assert.False(Get<Camera>("DeathCam").enabled);
		Assert.False(Get<camermovement>("DeathCam").enabled);
		Assert.Equal(0.01f, Get<Camera>("GunView").nearClipPlane);
		Assert.Equal("", Get<GUIText>("HeadShotTxt").text);
	}

	[Fact]
	public void EscapeTurnsTrueWithin25UnitsOfThePlayer()
	{
		Play("Hunt", "wait 0.1");
		Assert.False(escape.escapenow);
		Run("move Dino 0 0 20", "wait 0.1");
		Assert.True(escape.escapenow);
	}

	[Fact]
	public void ButtonsAreFittedToTheScreen()
	{
		Play("Target", "wait 2.1");
		// The stub screen is always 1280 by 720, so these fitted values hold only at that size.
		Assert.Equal(new Rect(0, 0, 96, 96), Get<GUITexture>("closeButton").pixelInset);
		Assert.Equal(new[] { 1, 96, 7.5f, 7.5f }, new[] { guiControl.xval, guiControl.xdashval, guiControl.ydashval, guiControl.zval });
	}
}
