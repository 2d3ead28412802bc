/*
 * Starts the game from scratch with new Play() and checks start-up, saved progress across a
 * restart, the title menu's conveyor and menu scenes, the tutorial and the camera ride into the
 * run. Most tests tap and wait from the title screen with Do. The saved-progress test plays a
 * first session, ends a run so the prefs file is written, then calls Restart to load it in a
 * second session.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Start-up, saved progress, the title menu, the intro and the run's start.</summary>
public class StartTests
{
	[Fact]
	public void J1_StartUp_InitialisesTheAdsPlaysTheMovieAndOpensTheTitleWithMusic()
	{
		using(Play play = new Play())
		{
			// After 0.1 s the log shows the ad service starting and the intro movie, the main
			// scene is loaded, the camera is in menu mode and the menu music is playing on loop.
			play.Do("wait 0.1");
			Assert.Contains("Chartboost: init", play.Log);
			Assert.Contains("Movie: cc_ingame_mp4_960x540.mp4", play.Log);
			Assert.Equal("circuit_chaser", Application.loadedLevelName);
			Assert.Equal(CamState.menu, CameraMove.Reference.CameraState);
			Assert.True(Music_SFX.Reference.as_menu[0].isPlaying);
			Assert.True(Music_SFX.Reference.as_menu[0].loop);
		}
	}

	[Fact]
	public void J2_SavedProgress_FirstLaunchDefaultsThenWhatARunSavedLoadsAtTheNextStart()
	{
		// Not in a using block: this first session is replaced by Restart below, which is the one
		// that gets disposed.
		Play play = new Play();
		play.Do("wait 0.1");
		// On first launch skin 0 is equipped, skins 1 to 5 are not bought, the tutorial is on and
		// there is no prefs file yet.
		Assert.Equal(SkinStatus.equip, PersistantGameData.Skins[0]);
		for(int i = 1; i < 6; i++) Assert.Equal(SkinStatus.notbought, PersistantGameData.Skins[i]);
		Assert.True(PersistantGameData.TutorialStatus);
		Assert.False(File.Exists(play.Prefs));

		// Playing and losing a run gives a best score and owned circuits above 0, and the best
		// score is written to the prefs file.
		play.Run().Die();
		int best = PersistantGameData.BestScoreLocal;
		int owned = PersistantGameData.CircuitAmountOwned;
		Assert.True(best > 0 && owned > 0);
		Assert.Contains("BestScoreLocal=" + best, File.ReadAllText(play.Prefs));

		using(play = play.Restart())
		{
			play.Do("wait 0.1");
			// After the restart the values load back, one play is counted and the tutorial is
			// switched off.
			Assert.Contains("NOT First Launch", play.Log);
			Assert.Equal(best, PersistantGameData.BestScoreLocal);
			Assert.Equal(owned, PersistantGameData.CircuitAmountOwned);
			Assert.Equal(1, PersistantGameData.NumberOfPlays);
			Assert.False(PersistantGameData.TutorialStatus);
			Assert.Equal(SkinStatus.equip, PersistantGameData.Skins[0]);
		}
	}

	[Fact]
	public void J3_TitleMenu_TheConveyorCyclesAndEachMenuObjectZoomsToItsScene()
	{
		using(Play play = new Play())
		{
			play.Do("wait 0.1");
			TitleScreen title = Play.Find<TitleScreen>("title");
			MeshRenderer screen = Play.Find<MeshRenderer>("start_screen");
			// Waits add up to 0.5, 1.5, 4.0 and 5.2 s, at which the conveyor state and the start
			// screen's texture must be recycle, can_esc, incinerate and recycle again.
			string[] states = { "recycle", "can_esc", "incinerate", "recycle" };
			float[] waits = { 0.4f, 1f, 2.5f, 1.2f };
			for(int i = 0; i < 4; i++)
			{
				play.Do("wait " + waits[i]);
				Assert.Equal(states[i], title.menu_state.ToString());
				Assert.Equal(states[i], screen.material.mainTexture.name);
				if(i == 2)
				{
					// Tapping during incinerate gives defective_mode, while a tap at 1 s in the
					// can_esc window starts the intro instead (see the next test).
					play.Do("tap start_screen");
					Assert.Equal(PState.defective_mode, CharacterMovement.Reference.PlayerState);
				}
			}

			// Parallel arrays: each object's tap must play its zoom clip, load its scene within a
			// second, and return through the back button.
			string[] objects = { "shop_screen", "option_screen", "stats_screen", "upgrade_screen", "ink_logo", "friend_plate" };
			string[] scenes = { "buy_circuits", "option", "stats", "upgrade", "credit", "facebook" };
			string[] clips = { "zoom_to_buy", "zoom_to_option", "zoom_to_stats", "zoom_to_upgrade", "zoom_to_credit", "zoom_to_friend" };
			for(int i = 0; i < objects.Length; i++)
			{
				play.Do("tap " + objects[i]);
				Assert.True(Camera.main.animation.IsPlaying(clips[i]));
				play.Do("wait 1");
				Assert.Equal(scenes[i], Application.loadedLevelName);
				play.Do("tap back_button", "wait 0.1");
			}
		}
	}

	[Fact]
	public void J3_TitleMenu_TheStartScreenInItsWindowStartsTheIntro()
	{
		using(Play play = new Play())
		{
			play.Do("wait 1", "tap start_screen");
			Assert.Equal(menu_sta.escape, Play.Find<TitleScreen>("title").menu_state);
			Assert.Equal(PState.defective_alive, CharacterMovement.Reference.PlayerState);
			Assert.Contains("Analytics screen: Start Play", play.Log);
		}
	}

	[Fact]
	public void J4_IntroAndTutorial_TwoLessonsThenThePlayerHasControl()
	{
		using(Play play = new Play())
		{
			// By 8 s the player is attached to the camera, the drag lesson is showing and the
			// player can move.
			play.Do("wait 1", "tap start_screen", "wait 7");
			Assert.Same(Camera.main.transform, CharacterMovement.Reference.transform.parent);
			Assert.True(Play.Shown("lesson_drag"));
			Assert.True(CharacterMovement.Reference.controllable);

			play.Do("drag 2 0 0.5");
			Assert.False(Play.Shown("lesson_drag"));
			Assert.True(Play.Shown("lesson_double_tap"));

			// The double tap ends the tutorial with control kept, and 2 shields are left
			// afterwards.
			play.Do("doubletap");
			Assert.False(Play.Shown("lesson_double_tap"));
			Assert.False(Tutorial.Reference.play_tut);
			Assert.True(CharacterMovement.Reference.controllable);
			Assert.Equal(2, PersistantGameData.ShieldAmount);
		}
	}

	[Fact]
	public void J5_RunStart_TheCameraRidesUntilThePlayerEntersTheFirstStartPoint()
	{
		using(Play play = new Play())
		{
			// At 7.5 s the camera is riding (instatic) and moves more than 25 units in half a
			// second.
			play.Do("wait 1", "tap start_screen", "wait 6.5");
			Assert.Equal(CamState.instatic, CameraMove.Reference.CameraState);
			float z = Camera.main.transform.position.z;
			play.Do("wait 0.5");
			Assert.True(Camera.main.transform.position.z > z + 25);

			play.Do("wait 2");
			// By 9.5 s it has stopped with the first queued section in use, and it holds still for
			// the next second.
			Assert.Equal(CamState.stopped, CameraMove.Reference.CameraState);
			Assert.Equal(SectionState.inuse, SectionSpawn.Reference.queue_sect_script[0].ThisSecState);
			z = Camera.main.transform.position.z;
			play.Do("wait 1");
			Assert.Equal(z, Camera.main.transform.position.z);
		}
	}
}
