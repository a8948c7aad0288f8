/*
 * Plays the game through the example's host calls (Load, Press, Wait, Key, Click), as the console
 * loop does, and checks the saved settings, GameData, the objects on screen and the recorded
 * Android calls. Saved settings, recorded calls, the quit flag, the pending scene and the object
 * list are static and outlive a test instance, so the constructor resets what a scene load does
 * not, and tests run one at a time. Each Press or Key also runs one frame, so the tap-and-wait
 * sequences are timed in frames of 0.02 s. Find sees only active objects, so null means hidden or
 * gone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the example's scenes as the host's loop runs them.</summary>
public class GameTests
{
	/// <summary>
	/// GameData is not reset here; it is refilled from PlayerPrefs when a level loads, so clearing
	/// PlayerPrefs is what gives each test the first-run defaults.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		AndroidJavaObject.calls.Clear();
		Application.quitAsked = false;
		SceneManager.asked = null;
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
	static PlayerCtrl Climber { get { return Get<PlayerCtrl>("panpazheani"); } }
	static float Y(string name) { return Find(name).transform.position.y; }
	/// <summary>
	/// Each tap is one message to the climber plus one frame.
	/// </summary>
	static void Tap() { Scenes.Press("panpazheani", "PanPaCtrl"); }

	/// <summary>Starts level 1 and grabs the static, dynamic and turning poles, then the rocket.</summary>
	static void ClimbToRocket()
	{
		Scenes.Load("1");
		Scenes.Press("GameManager", "ClickToStart");
		// The 2 s waits give the climb to each pole time to end before the next tap; the test of
		// the pole kinds waits the same 2 s between grabs.
		for (int pole = 0; pole < 3; pole++)
		{
			Tap();
			Scenes.Wait(2);
		}
		// The rocket tap gets no wait, so callers can time the airship grab themselves.
		Tap();
	}

	/// <summary>Misses on the first tap after the first grab and falls into the water.</summary>
	static void Lose()
	{
		Scenes.Load("1");
		Scenes.Press("GameManager", "ClickToStart");
		Tap();
		Tap();
		Scenes.Wait(3);
		Assert.True(Find("jiXu").activeSelf);
	}

	static int Owned()
	{
		return GameData.hatData.Sum() + GameData.backData.Sum();
	}

	[Fact]
	public void FirstRunGivesTheSaveDefaults()
	{
		Scenes.Load("1");
		// The defaults: level 1, unlocked level 1, 50 gold, head 0 and back 0.
		Assert.Equal(new[] { 1, 1, 50, 0, 0 }, new[] { GameData.currentLevel, GameData.unlockLevel, GameData.currentGold, GameData.currentHead, GameData.currentBack });
		Assert.Equal("50", Get<Text>("goldTxt").text);
		// Only slot 0 is marked in each item array: 1 followed by 37 zeros for hats and 26 zeros
		// for backs.
		Assert.Equal(new[] { 1 }.Concat(new int[37]), GameData.hatData);
		Assert.Equal(new[] { 1 }.Concat(new int[26]), GameData.backData);
	}

	[Fact]
	public void SavedValuesAreReadBackByTheNextScene()
	{
		Scenes.Load("1");
		// The ad reward adds 50, so the reload must show 100, read back from the save.
		Scenes.Press("IAP", "AdOnClick", "ad");
		Scenes.Press("GameManager", "ReStart");
		Assert.Equal("100", Get<Text>("goldTxt").text);
		Assert.Equal(100, GameData.currentGold);
	}

	[Fact]
	public void StartSceneShowsTheButtonThenLoadsTheSavedLevel()
	{
		Scenes.Load("0");
		// Find returns null for an inactive object, so this checks which of the two is showing.
		Assert.True(Find("zhonggao") != null && Find("btn") == null);
		Scenes.Wait(3);
		Assert.True(Find("zhonggao") == null && Find("btn") != null);
		Scenes.Wait(7);
		Assert.Equal("1", Scenes.loaded);

		PlayerPrefs.SetInt("currentLevel", 4);
		Scenes.Load("0");
		// With no argument, the start scene loads the saved level, 4. With an argument, it loads
		// the level named, 7.
		Scenes.Press("LoadLevel", "loadfixlevel");
		Assert.Equal("4", Scenes.loaded);
		Scenes.Load("0");
		Scenes.Press("LoadLevel", "loadlevel", "7");
		Assert.Equal("7", Scenes.loaded);
	}

	[Fact]
	public void TapToStartRaisesTheWaterAndShowsTheDistance()
	{
		Scenes.Load("1");
		Scenes.Press("GameManager", "ClickToStart");
		Scenes.Wait(1);
		Assert.True(Y("water") > -3);
		Assert.NotNull(Find("disBar"));
		Assert.NotNull(Find("currentJuLi"));
		Assert.Null(Find("shopBtn"));
		Assert.Null(Find("tapTxt"));
	}

	[Fact]
	public void ATapGrabsAPoleInReachAndMissesWithNone()
	{
		Scenes.Load("1");
		Tap();
		var pc = Climber;
		Assert.Equal(PlayerCtrl.GuDingHand.LEFT, pc.guDingHand);
		Assert.Equal(new[] { 1f, 0f }, new[] { pc.ik.solver.leftHandEffector.positionWeight, pc.ik.solver.rightHandEffector.positionWeight });
		Assert.True(pc.ani.GetBool("toleft") && !pc.ani.GetBool("toright"));
		// 0.763 is the gap from the first pole, y 1.6, to the second, y 2.363, so the expected
		// value is 0.3 + 0.534 ≈ 0.834, checked to 2 decimals.
		Assert.Equal(0.3f + 0.763f * 0.7f, pc.ani.GetFloat("lefthigh"), 2);
		Assert.Same(pc.hit, pc.audioEffect.clip);
		Assert.True(Y("panpazheani") > 0.1f);

		Tap();
		// The tap ran one frame and this wait runs a second. The fall is expected only on the
		// third.
		Scenes.Wait(0.02f);
		Assert.False(pc.isFall);
		Scenes.Wait(0.02f);
		Assert.True(pc.isFall);
		Assert.Same(pc.miss, pc.audioEffect.clip);
		Assert.Equal(PlayerCtrl.GuDingHand.LEFT, pc.guDingHand);
		float missed = pc.misPosition.y;
		Assert.True(missed > 0.2f);
		Scenes.Wait(0.5f);
		// In 0.5 s of falling the climber drops more than 0.9 below the miss point, while
		// misPosition keeps the height of the miss.
		Assert.True(Y("panpazheani") < missed - 0.9f);
		Assert.Equal(missed, pc.misPosition.y);
	}

	[Fact]
	public void PoleKindsDipTurnAndFireARocket()
	{
		Scenes.Load("1");
		Tap();
		Scenes.Wait(2);
		// The pole object has no collider of its own, so this finds the "wood" child that Level
		// gives each pole.
		var wood = Get<WoodPile>("DYNAMiCPole").GetComponentInChildren<Collider>().transform;
		float dynamic = wood.position.y;
		Tap();
		Scenes.Wait(0.04f);
		Assert.True(wood.position.y < dynamic - 0.02f);
		Scenes.Wait(0.5f);
		// The dip lasts under half a second; the wood comes back to within 0.013 of its height.
		Assert.Equal(dynamic, wood.position.y, 0.013f);

		// Together with the 0.04 and 0.5 already waited, this makes the 2 s per pole that
		// ClimbToRocket uses.
		Scenes.Wait(1.46f);
		Tap();
		var anchor = Find("ANIMATORPole").GetComponent<WoodPile>().aniFixPosition;
		var grabbed = anchor.position;
		Scenes.Wait(1);
		Assert.True((anchor.position - grabbed).magnitude > 0.04f);
		// The turning pole carries the hand target with its anchor, to within 0.01.
		Assert.True((anchor.position - Climber.leftTarget.position).magnitude < 0.01f);

		Scenes.Wait(1);
		Tap();
		float start = Y("panpazheani");
		// "rightTargetFire" is built inactive, so finding it means the rocket is burning.
		Assert.NotNull(Find("rightTargetFire"));
		Scenes.Wait(1.9f);
		Assert.True(Y("panpazheani") > start + 4);
		// The rocket still holds the climber at 1.9 s and lets him fall by 2.2 s. ClimbToRocket
		// callers tap the airship at 1.8 s, inside that window.
		Assert.False(Climber.isFall);
		Scenes.Wait(0.3f);
		Assert.True(Climber.isFall);
		Assert.Null(Find("rightTargetFire"));
		float top = Y("panpazheani");
		Scenes.Wait(0.5f);
		Assert.True(Y("panpazheani") < top - 0.5f);
	}

	[Fact]
	public void WaterOverTheClimberOffersToContinue()
	{
		Scenes.Load("1");
		Scenes.Press("GameManager", "ClickToStart");
		Tap();
		Scenes.Wait(25);
		Assert.NotNull(Find("jiXu"));
		Assert.True(Get<Image>("timeBar").rectTransform.sizeDelta.x > 0);
		// These texts and the best distance are what 25 s of rising water leaves after one grab in
		// level 1.
		Assert.Equal("7", Get<Text>("wanChengBaiFenBi").text);
		Assert.Equal("2", Get<Text>("zuiJiaJuLi").text);
		Assert.Equal(2, PlayerPrefs.GetInt("best1"));
		var gm = Get<GameManager>("GameManager");
		Assert.Same(gm.lost, gm.audioEffect.clip);
	}

	[Fact]
	public void CountdownPast390OffersOnlyRestart()
	{
		// Lose leaves the continue panel open. After 2 more seconds the restart panel is still
		// hidden. After 4, the interstitial call with 3 has been made and only restart shows.
		Lose();
		Scenes.Wait(2);
		Assert.Null(Find("reStart"));
		Scenes.Wait(2);
		Assert.Contains("showChaPingGuangGao 3", AndroidJavaObject.calls);
		Assert.NotNull(Find("reStart"));
		Assert.Null(Find("jiXu"));
	}

	[Fact]
	public void WatchingTheAdContinuesFromTheMiss()
	{
		Lose();
		Scenes.Press("uicanvas", "WatchToContinue");
		Assert.Contains("showChaPingGuangGao 2", AndroidJavaObject.calls);
		// The ad alone does not end the offer: 5 s later the restart panel is still hidden, until
		// the Android side answers GameContinue.
		Scenes.Wait(5);
		Assert.Null(Find("reStart"));
		Scenes.Press("IAP", "GameContinue", "done");
		var pc = Climber;
		Assert.Null(Find("jiXu"));
		// The climber is put back at the miss height, hanging by the right hand, with the right
		// target 0.8 above and its effector weight at 1.
		Assert.Equal(pc.misPosition.y, Y("panpazheani"), 0.01f);
		Assert.Equal(PlayerCtrl.GuDingHand.RIGHT, pc.guDingHand);
		Assert.Equal(pc.misPosition.y + 0.8f, pc.rightTarget.position.y, 0.01f);
		Assert.Equal(1, pc.ik.solver.rightHandEffector.positionWeight);
		Scenes.Wait(1);
		Assert.False(pc.isFall);
		Assert.Null(Find("jiXu"));
	}

	[Fact]
	public void TheAirshipCompletesTheLevel()
	{
		ClimbToRocket();
		Scenes.Wait(1.8f);
		float ship = Y("FeiTing");
		Tap();
		Assert.NotNull(Find("winImg"));
		Assert.Equal("99", Get<Text>("winGoldTxt").text);
		// 154 = the 50 start gold + 5 from the coin at y 0.5 + the 99 win gold.
		Assert.Equal("154", Get<Text>("goldTxt").text);
		Assert.Equal(new[] { 2, 2, 154 }, new[] { PlayerPrefs.GetInt("currentLevel"), PlayerPrefs.GetInt("unlockLevel"), PlayerPrefs.GetInt("currentGold") });
		float climber = Y("panpazheani");
		Scenes.Wait(1);
		// The airship rises about 1 in 1 s, compared to one decimal place, carrying the climber
		// more than 0.8 up.
		Assert.Equal(ship + 1, Y("FeiTing"), 1);
		Assert.True(Y("panpazheani") > climber + 0.8f);

		// This loads scene 2, and the same call with 25 from level 2 leads back to scene 0.
		Scenes.Press("GameManager", "ClickToNextLevel", "1");
		Assert.Equal("2", Scenes.loaded);
		Scenes.Press("GameManager", "ClickToStart");
		Scenes.Wait(1);
		Scenes.Press("GameManager", "ReStart");
		Assert.Equal("2", Scenes.loaded);
		// ReStart reloads the same level, so the water is back at its built height of -3.
		Assert.Equal(-3, Y("water"));
		Scenes.Press("GameManager", "ClickToNextLevel", "25");
		Assert.Equal("0", Scenes.loaded);

		// A player at level 4 picks level 1 again and finishes it.
		PlayerPrefs.SetInt("currentLevel", 4);
		PlayerPrefs.SetInt("unlockLevel", 4);
		ClimbToRocket();
		Scenes.Wait(1.8f);
		Tap();
		// Replaying level 1 moves currentLevel to 2 but does not lower unlockLevel from 4.
		Assert.Equal(new[] { 2, 4 }, new[] { PlayerPrefs.GetInt("currentLevel"), PlayerPrefs.GetInt("unlockLevel") });
	}

	[Fact]
	public void ClimbingPastACoinAddsFiveGold()
	{
		Scenes.Load("1");
		Tap();
		Scenes.Wait(2);
		Assert.Equal("55", Get<Text>("goldTxt").text);
		Assert.Equal(55, PlayerPrefs.GetInt("currentGold"));
		Assert.Null(Find("gold"));
	}

	[Fact]
	public void SoundToggleIsKeptInTheNextScene()
	{
		Scenes.Load("1");
		Scenes.Press("uicanvas", "SoundClick");
		Assert.True(Find("audioOn") == null && Find("audioOff") != null);
		Assert.Equal(new[] { 0f, 0f }, new[] { Get<AudioSource>("Music").volume, Get<AudioSource>("AudioEffect").volume });
		Scenes.Press("GameManager", "ReStart");
		Assert.True(Find("audioOn") == null && Find("audioOff") != null);
		Assert.Equal(0, Get<AudioSource>("Music").volume);
		Scenes.Press("uicanvas", "SoundClick");
		Assert.True(Find("audioOn") != null && Find("audioOff") == null);
		Assert.Equal(new[] { 1f, 1f }, new[] { Get<AudioSource>("Music").volume, Get<AudioSource>("AudioEffect").volume });
	}

	[Fact]
	public void ShopListsOwnedItemsAndEquipsThem()
	{
		// With these saved keys, the shop is expected to show the icons of slots 0 and 5, hide
		// slot 1, and order slot 9 before slot 5.
		foreach (var (key, value) in new[] { ("hat5", 1), ("hatjiesuo5", 1), ("hat9", 1), ("hatjiesuo9", 2), ("hatyijiesuo", 2), ("back1", 1) })
			PlayerPrefs.SetInt(key, value);
		Scenes.Load("3");
		Assert.Equal("关卡 3", Get<Text>("currentLevel").text);
		Assert.Equal("关卡 4", Get<Text>("nextLevel").text);
		var shop = Get<ItemCtrl>("uicanvas");
		Assert.Equal(new[] { true, false, true }, new[] { 0, 1, 5 }.Select(i => shop.allHat[i].GetComponentInChildren<RawImage>().enabled));
		Assert.Equal(new[] { 1, 2 }, new[] { 9, 5 }.Select(i => shop.allHat[i].transform.GetSiblingIndex()));

		var worn = Get<ItemOnPlayers>("panpazheani");
		Scenes.Press("uicanvas", "ChangeHat", "5");
		// Level names the hats hat1 to hat37 at indexes 0 to 36, so hat number 5 is hat[4]. Hat 6
		// is not owned, so it stays off and currentHead stays 5.
		Assert.True(worn.hat[4].activeSelf);
		Scenes.Press("uicanvas", "ChangeHat", "6");
		Assert.False(worn.hat[5].activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("currentHead"));
		Scenes.Press("uicanvas", "ChangeItem", "1");
		Assert.True(worn.back[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("currentBack"));

		// The worn back item must come back from currentBack after a fresh load.
		Scenes.Load("3");
		Assert.True(Get<ItemOnPlayers>("panpazheani").back[0].activeSelf);
	}

	[Fact]
	public void GoldUnlocksAnItemOrAsksForAnAd()
	{
		Scenes.Load("1");
		Scenes.Press("uicanvas", "GoldUnlockBtnClick");
		Assert.Contains("showChaPingGuangGao 1", AndroidJavaObject.calls);
		// Owned counts slot 0 of both arrays, so 2 means nothing was unlocked with only 50 gold.
		Assert.Equal(2, Owned());

		PlayerPrefs.SetInt("currentGold", 300);
		Scenes.Load("1");
		Scenes.Press("uicanvas", "GoldUnlockBtnClick");
		// From 300 gold, an unlock leaves 50 and adds one item to either array. IndexOf from index
		// 1 finds it in whichever array it landed.
		Assert.Equal("50", Get<Text>("goldTxt").text);
		Assert.Equal(3, Owned());
		int hat = System.Array.IndexOf(GameData.hatData, 1, 1), back = System.Array.IndexOf(GameData.backData, 1, 1);
		Assert.Equal(1, hat > 0 ? PlayerPrefs.GetInt("hat" + hat) : PlayerPrefs.GetInt("back" + back));
		Assert.True((hat > 0 ? Get<ItemCtrl>("uicanvas").allHat[hat] : Get<ItemCtrl>("uicanvas").allBack[back]).GetComponentInChildren<RawImage>().enabled);
	}

	[Fact]
	public void BuyingIsAnsweredUnpaid()
	{
		Scenes.Load("1");
		Scenes.Press("uicanvas", "MoneyBtnClick");
		Assert.Contains("payProduct 4", AndroidJavaObject.calls);
		Assert.NotNull(Find("buyFailed"));
		// The activity answers payProduct with BuyFailed and the product argument, so the text
		// shows "4". BuySucceed, sent directly, then adds an item.
		Assert.Equal("4", Get<Text>("ad").text);
		Assert.Equal(2, Owned());
		Find("IAP").SendMessage("BuySucceed", "4");
		Assert.Equal(3, Owned());
	}

	[Fact]
	public void AdsAndTheAndroidSide()
	{
		Scenes.Load("1");
		Scenes.Wait(2.9f);
		Assert.Empty(AndroidJavaObject.calls);
		Scenes.Wait(0.2f);
		// Load already ran one frame, so the first banner call comes between 2.92 s and 3.12 s of
		// game time. It repeats within the next 2 s.
		Assert.Equal(new[] { "showBannerGuangGao 0" }, AndroidJavaObject.calls);
		Scenes.Wait(2);
		Assert.Equal(2, AndroidJavaObject.calls.Count(c => c == "showBannerGuangGao 0"));
		Scenes.Press("IAP", "AdOnClick", "");
		Assert.Equal("100", Get<Text>("goldTxt").text);
		Scenes.Press("IAP", "xianshichushihua", "ready");
		Scenes.Press("IAP", "adhuidiao", "shown");
		Assert.Equal(new[] { "ready", "shown" }, new[] { Get<Text>("ts").text, Get<Text>("ad").text });
		// Escape leads to gameExit, and the activity's Exit answer sets the quit flag that ends
		// the host loop.
		Scenes.Key(KeyCode.Escape);
		Assert.Contains("gameExit", AndroidJavaObject.calls);
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void PhysicsRigSwapsThePinnedHandAndPushesUp()
	{
		Scenes.Load("rig");
		Scenes.Wait(0.5f);
		// leftHand is frozen on every axis and fixedHand is kinematic, so both stay exactly at 2
		// while the free bodies are pushed up.
		Assert.Equal(new[] { 2f, 2f }, new[] { Y("leftHand"), Y("fixedHand") });
		Assert.True(Y("rightHand") > 2 && Y("body") > 1 && Y("freeHand") > 2);
		Assert.True(Get<Rigidbody>("fixedHand").isKinematic);
		Assert.False(Get<Rigidbody>("freeHand").isKinematic);

		Scenes.Click();
		// The click swaps the constraints of the two hands, so the right hand now holds still and
		// the left rises.
		Assert.Equal(RigidbodyConstraints.FreezePosition, Get<Rigidbody>("rightHand").constraints);
		Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, Get<Rigidbody>("leftHand").constraints);
		float right = Y("rightHand");
		Scenes.Wait(0.5f);
		Assert.Equal(right, Y("rightHand"));
		Assert.True(Y("leftHand") > 2.1f);
	}
}
