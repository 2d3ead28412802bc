/*
 * Tests the end of a run: buying save-mes from the prompt that opens when none are owned, the
 * results screen after a death, where the menu, retry and upgrade buttons lead, and the rate and
 * quit prompts on the title. Each test builds a fresh Play, mostly from saved prefs, and drives it
 * with taps, drags and waits. It then checks shown objects, the static game data, the printed log
 * and the prefs file on disk. Several tests go through Run and Die first, so a change to those
 * helpers' timing shifts every wait after them.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Buying save-mes, the results, what follows a run, and the rate and quit prompts.</summary>
public class EndTests
{
	/// <summary>
	/// Drives a running game to the purchase prompt: a steer of 30 units to the left, up to 5
	/// seconds for the save-me offer, then a tap on its button. The callers save SaveMeAmount=0,
	/// and with none owned the tap opens the buy prompt asserted at the end.
	/// </summary>
	static void ToBuyPrompt(Play play)
	{
		play.Steer(-30, 0);
		// Until returns false if the flag never turns on within 5 seconds, so the test fails here
		// rather than at a later, less clear step.
		Assert.True(play.Until(() => System_manager.Reference.saveme_on, 5));
		play.Do("wait 0.1", "tap save_me_button");
		Assert.True(Play.Shown("buy_save_me"));
	}

	[Fact]
	public void J18_BuyingSaveMes_GooglesStoreAnswersUnpaidUntilATestMakesItPay()
	{
		// The first attempt must fail: the Google store answers unpaid, the loading message goes
		// away, nothing is credited and the prompt stays open for another try.
		using(Play play = Play.Saved("SaveMeAmount=0").Run())
		{
			ToBuyPrompt(play);
			play.Do("tap buy_yes");
			Assert.True(Play.Shown("loading_message"));
			play.Do("wait 2.5");
			Assert.Contains("Google store: purchase com.welvavogames.circuitchaser.saveme5", play.Log);
			Assert.Contains("purchaseFailedEvent: unpaid", play.Log);
			Assert.False(Play.Shown("loading"));
			Assert.Equal(0, PersistantGameData.SaveMeAmount);
			Assert.True(Play.Shown("buy_save_me"));

			// Only the next purchase pays, so this call has to come after the unpaid attempt. The
			// second tap then credits the save-mes, writes SaveMeAmount=4 to the prefs file and
			// resumes the run with health 2 and time scale 1.
			GoogleIAB.payNextPurchase();
			play.Do("tap buy_yes", "wait 2.5");
			Assert.Contains("purchaseSucceededEvent: com.welvavogames.circuitchaser.saveme5", play.Log);
			Assert.Equal(4, PersistantGameData.SaveMeAmount);
			Assert.Contains("SaveMeAmount=4", File.ReadAllText(play.Prefs));
			Assert.False(Play.Shown("buy_save_me"));
			Assert.False(Play.Shown("loading"));
			Assert.Equal(2, Player_Health.Reference.health);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(In_Game_And_Pause.Reference.in_game_buy_saveme);
		}
	}

	[Fact]
	public void J18_BuyingSaveMes_OnAKindleAmazonAnswersUnpaidAndNoEndsTheRun()
	{
		using(Play play = Play.Saved("SaveMeAmount=0").Run())
		{
			// Setting iskindle before the prompt opens sends the purchase down the Amazon path,
			// which first asks for item data; no Google store line may appear in the log.
			Kindle_checker.Reference.iskindle = true;
			ToBuyPrompt(play);
			play.Do("tap buy_yes", "wait 1.5");
			Assert.Contains("itemDataRequestFinishedEvent: com.welvavogames.circuitchaser.saveme5", play.Log);
			Assert.Contains("Amazon store: purchase com.welvavogames.circuitchaser.saveme5", play.Log);
			Assert.DoesNotContain("Google store", play.Log);
			Assert.False(Play.Shown("loading"));
			Assert.Equal(0, PersistantGameData.SaveMeAmount);
			// Declining after the failed purchase ends the run, and two seconds later the death
			// screen is up.
			play.Do("tap buy_no", "wait 2");
			Assert.True(Play.Shown("death"));
		}
	}

	[Fact]
	public void J19_DeathAndResults_TheLabelsTheScoreAndTheCauseAndTheTotalsSaved()
	{
		// BestScoreLocal=999999 is too high for one run to beat, which is why new_best must stay
		// hidden. The other keys are totals that the save must add this run's numbers to.
		using(Play play = Play.Saved("BestScoreLocal=999999", "NumberOfPlays=3", "DistanceTravelled=1000", "CircuitAmount=50").Run().Die())
		{
			PersistantGameData run = PersistantGameData.Reference;
			// Score is the distance plus 3 per circuit, 5 per kill and 10 per power-up. For
			// example, 200 distance, 10 circuits, 2 kills and 1 power-up give 200 + 30 + 10 + 10 =
			// 250.
			int score = run.DistanceCurrentGame + 3 * run.CircuitAmountCurrentGame + 5 * run.EnemiesKilledCurrentGame + 10 * run.PowerUpsCollectedCurrentGame;
			Assert.Equal(run.DistanceCurrentGame.ToString(), Play.Find<UILabel>("distance_result").text);
			Assert.Equal(run.CircuitAmountCurrentGame.ToString(), Play.Find<UILabel>("circuits_result").text);
			Assert.Equal(run.EnemiesKilledCurrentGame.ToString(), Play.Find<UILabel>("kills_result").text);
			Assert.Equal(score.ToString(), Play.Find<UILabel>("score_result").text);
			Assert.False(Play.Shown("new_best"));
			Assert.True(Play.Shown("death_cause_4"));
			Assert.False(Play.Shown("in_game"));
			// The results screen pauses the game with a time scale of 0.
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("Analytics screen: Dead", play.Log);
			string saved = File.ReadAllText(play.Prefs);
			Assert.Contains("NumberOfPlays=4", saved);
			Assert.Contains("DistanceTravelled=" + (1000 + run.DistanceCurrentGame), saved);
			// Kills are added into the saved circuit total. With 50 saved, 20 circuits and 3 kills
			// this run, the file must hold CircuitAmount=73.
			Assert.Contains("CircuitAmount=" + (50 + run.CircuitAmountCurrentGame + run.EnemiesKilledCurrentGame), saved);
		}
	}

	[Fact]
	public void J19_DeathAndResults_TheFirstDeathIsANewBestAndSavesTheSettingsWithTheTutorialOff()
	{
		// A Play with no prefs file is a first launch, so the run beats the empty best: new_best
		// shows and the score label equals the stored best.
		using(Play play = new Play().Run().Die())
		{
			Assert.True(Play.Shown("new_best"));
			Assert.Equal(PersistantGameData.BestScoreLocal.ToString(), Play.Find<UILabel>("score_result").text);
			string saved = File.ReadAllText(play.Prefs);
			Assert.Contains("BestScoreLocal=" + PersistantGameData.BestScoreLocal, saved);
			Assert.Contains("MusicStatus=1", saved);
			// After the first run the tutorial is saved as off and the FirstLaunch key exists.
			Assert.Equal(0, PlayerPrefs.GetInt("TutorialStatus"));
			Assert.True(PlayerPrefs.HasKey("FirstLaunch"));
		}
	}

	[Fact]
	public void J20_AfterTheRun_AnInterstitialThenTheTitleAndARetrySkipsTheIntro()
	{
		using(Play play = Play.Saved().Run().Die())
		{
			// The menu button first darkens the screen. Within the next 1.1 seconds the
			// interstitial shows and closes, the camera returns to the menu and the black plane
			// goes away.
			play.Do("tap menu_button");
			Assert.True(CameraMove.Reference.black_plane.activeSelf);
			play.Do("wait 1.1");
			Assert.Contains("didShowInterstitialEvent", play.Log);
			Assert.Contains("didFinishInterstitialEvent: close", play.Log);
			Assert.Equal(CamState.menu, CameraMove.Reference.CameraState);
			Assert.False(CameraMove.Reference.black_plane.activeSelf);

			// The same Play runs a second time. Retry sets System_manager.retry and puts the
			// camera straight into instatic, with the player running and under control.
			play.Run().Die();
			play.Do("tap retry_button", "wait 1.1");
			Assert.True(System_manager.retry);
			Assert.Equal(CamState.instatic, CameraMove.Reference.CameraState);
			Assert.Equal(PState.run, CharacterMovement.Reference.PlayerState);
			Assert.True(CharacterMovement.Reference.controllable);
			Assert.True(Play.Shown("black_screen"));
			// The black screen is mid-fade here, its alpha inside 0.1 to 0.95, and two seconds
			// later it has been removed.
			Assert.InRange(Play.Find<UITexture>("black_screen").alpha, 0.1f, 0.95f);
			play.Do("wait 2");
			Assert.False(Play.Shown("black_screen"));
		}
	}

	[Fact]
	public void J20_AfterTheRun_WithoutANetworkTheAdFailsAndTheUpgradeSceneStillLoads()
	{
		using(Play play = Play.Saved())
		{
			// Reachability is cut before the run, so no interstitial is shown; the upgrade button
			// must still load the upgrade scene.
			Application.internetReachability = NetworkReachability.NotReachable;
			play.Run().Die();
			play.Do("tap upgrade_button", "wait 1.1");
			Assert.DoesNotContain("didShowInterstitialEvent", play.Log);
			Assert.Equal("upgrade", Application.loadedLevelName);
		}
	}

	[Fact]
	public void J21_RatePrompt_ShowsAfterEnoughPlaysIgnoresTapsAndYesOpensTheStorePage()
	{
		// Five plays are enough for the prompt to show on the title. The tap on start_screen must
		// not move the title menu into its escape state while the prompt is up.
		using(Play play = Play.Saved("NumberOfPlays_forrate=5"))
		{
			play.Do("wait 1", "tap start_screen");
			Assert.True(Play.Shown("rate"));
			Assert.NotEqual(menu_sta.escape, GameObject.Find("title").GetComponent<TitleScreen>().menu_state);
			// Yes opens the store page, hides the prompt, sets RatedApp and resets the play count,
			// and both keys are already in the prefs file.
			play.Do("tap rate_yes");
			Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.welvavogames.circuitchaser", play.Log);
			Assert.False(Play.Shown("rate"));
			Assert.True(PersistantGameData.RatedApp);
			Assert.Contains("NumberOfPlays_forrate=0", File.ReadAllText(play.Prefs));
			Assert.Contains("RatedApp=1", File.ReadAllText(play.Prefs));
		}
	}

	[Fact]
	public void J21_RatePrompt_NoStopsItLaterOnlyResetsTheCountAndItWaitsForEnoughPlays()
	{
		string[] answers = { "rate_no", "rate_later" };
		// Each answer gets its own fresh Play. Both reset the count, but only rate_no marks the
		// app as rated.
		foreach(string answer in answers)
		{
			using(Play play = Play.Saved("NumberOfPlays_forrate=5"))
			{
				play.Do("wait 0.1", "tap " + answer);
				Assert.False(Play.Shown("rate"));
				Assert.Equal(answer == "rate_no", PersistantGameData.RatedApp);
				Assert.Contains("NumberOfPlays_forrate=0", File.ReadAllText(play.Prefs));
				Assert.Equal(answer == "rate_no", File.ReadAllText(play.Prefs).Contains("RatedApp=1"));
			}
		}
		// Two cases keep the prompt hidden: four plays, one fewer than the five used above, and an
		// app already rated. In the first case the later NumberOfPlays_forrate line has to win
		// over the 5 given first.
		foreach(string saved in new[] { "NumberOfPlays_forrate=4", "RatedApp=1" })
		{
			using(Play play = Play.Saved("NumberOfPlays_forrate=5", saved))
			{
				play.Do("wait 0.1");
				Assert.False(Play.Shown("rate"));
			}
		}
	}

	[Fact]
	public void J22_QuitPrompt_TheBackKeyOnTheTitleAsksNoHidesAndYesQuits()
	{
		using(Play play = new Play())
		{
			// A back key at the title opens the quit prompt. No hides it, and a second back
			// followed by yes sets Engine.quit.
			play.Do("wait 0.1", "back");
			Assert.True(Play.Shown("quit"));
			play.Do("tap quit_no");
			Assert.False(Play.Shown("quit"));
			play.Do("back", "tap quit_yes");
			Assert.True(Engine.quit);
		}
	}
}
