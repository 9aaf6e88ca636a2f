/*
 * Drives the game end to end through the scene's text commands, one job per test. Each test starts
 * from the fresh launch that the GameTest constructor makes. It feeds commands such as tap, left,
 * right, touch, wait, home and drag to Run, then checks the printout that Run returns,
 * PlayerPrefs, the game's static fields and which UI objects are active. Launch is called again
 * where a test needs the saved prefs read back after a restart. PlayAndFall and Replace swap a
 * tile ahead of the cube for a map template, so a game ends at a known roll.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of the game, played through the start's scene.
public class JobTests : GameTest
{
	[Fact]
	public void Launch_starts_the_services_and_saves_the_first_launch()
	{
		// Log already holds what the constructor's launch printed, and the extra 0.2 seconds adds
		// whatever the first moments of play print.
		string log = Log + Run("wait 0.2");
		foreach (string said in new[] { "Heyzap: start", "Heyzap: fetch rewarded ad", "Heyzap: banner at the bottom", "Flurry: session", "Flurry: Language Language=EN", "Google billing: init", "Promo: requested", "Play Games: signed in" })
			Assert.Contains(said, log);
		// The value saved on the first launch must be non-empty, and a second Launch must leave it
		// unchanged.
		string first = PlayerPrefs.GetString("laikas");
		Assert.NotEqual("", first);
		Assert.Equal(50, PlayerPrefs.GetInt("gift"));
		Launch();
		Assert.Equal(first, PlayerPrefs.GetString("laikas"));
	}

	[Fact]
	public void Play_from_the_menu_starts_the_game()
	{
		// Tapping play also moves the gStep and skaitliukas counters from their fresh values to 1.
		string log = Run("tap play");
		Assert.Contains("Button=Play (main menu)", log);
		Assert.False(refs.UIButtons.activeSelf);
		Assert.False(refs.UILogo.activeSelf);
		Assert.True(refs.UITutorial.activeSelf);
		Assert.True(cube.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("gStep"));
		Assert.Equal(1, AdsManager.skaitliukas);
	}

	[Fact]
	public void Rolls_by_keys_and_touches_score_and_stop_at_the_edge()
	{
		Run("tap play");
		// The first roll prints the snap at pitch 1.05, and the next roll prints it at 1.00, so
		// the pitch changes between consecutive rolls.
		string log = Run("left");
		Assert.Equal(1, Refs.score);
		Assert.Contains("nr0CubeSnap pitch 1.05", log);
		// The map starts with 24 lines, and one roll has added a 25th.
		Assert.Equal(25, map.lines.Count);
		Assert.False(refs.UITutorial.activeSelf);
		Assert.True(refs.UIPauseButton.activeSelf);
		Image digit = refs.UIInGameScore.transform.GetChild(0).GetChild(0).GetComponent<Image>();
		Assert.Equal("1", digit.sprite.name);
		log = Run("touch right");
		Assert.Equal(2, Refs.score);
		Assert.Contains("nr0CubeSnap pitch 1.00", log);
		// After left, right, left, left the cube is at the left edge with score 4, so the fifth
		// roll keeps both the position and the score and prints nr4NoMove.
		Run("touch left", "left");
		Vector3 at = cube.transform.position;
		log = Run("left");
		Assert.Equal(4, Refs.score);
		Assert.Equal(at, cube.transform.position);
		Assert.Contains("nr4NoMove", log);
	}

	[Fact]
	public void Map_grows_by_a_line_a_roll_and_falls_behind_until_the_wave()
	{
		Assert.Equal(24, map.lines.Count);
		Assert.Equal(24, map.walls.Count);
		Run("tap play", "left");
		// Both odds start at 7 and 20, as RuleTests checks after Restart, and a single roll must
		// push them above those values.
		Assert.True(map.advancedPossibility > 7 && map.emptyPosibility > 20);
		Run("wait 4");
		// Four seconds after the roll, the oldest line and wall have lost all their children.
		Assert.True(map.lines[0].transform.childCount == 0 && map.walls[0].transform.childCount == 0);
		// With no further input, 40 seconds of waiting must end the game with Type=Wave and open
		// the end screen.
		string log = Run("wait 40");
		Assert.Contains("Type=Wave", log);
		Assert.True(refs.UIEnd.activeSelf);
	}

	[Fact]
	public void Death_on_an_empty_tile_restarts_to_the_end_screen()
	{
		string log = PlayAndFall();
		Assert.Contains("nr1CubeFall", log);
		Assert.Contains("Type=Empty", log);
		Assert.Contains("Score=2, Type=Empty", log);
		Assert.Contains("Play Games: score 2", log);
		Assert.Contains("Heyzap: fetch interstitial", log);
		Assert.Equal(2, PlayerPrefs.GetInt("best"));
		// Game over rebuilds the map to its starting 24 lines and puts the disabled cube back at
		// (0, 5, 0).
		Assert.Equal(24, map.lines.Count);
		Assert.Equal(new Vector3(0, 5, 0), cube.transform.position);
		Assert.False(cube.enabled);
		Assert.True(refs.UIEnd.activeSelf && refs.UIButtons.activeSelf);
		Assert.Equal("2", refs.UIButtons.transform.Find("score").GetComponent<Text>().text);
		Assert.Equal("2", refs.UIButtons.transform.Find("best").GetComponent<Text>().text);
	}

	[Fact]
	public void A_gem_is_saved_counted_and_sounded()
	{
		Prefs("gems", 4);
		// Launch reads the gems saved by Prefs, so the counter shows 4 before any play.
		Launch();
		Assert.Equal("4", refs.UIGems.GetComponentInChildren<Text>().text);
		Run("tap play");
		Vector3 at = map.lines[11].transform.GetChild(1).position;
		UnityEngine.Object.Instantiate(map.gem, at, Quaternion.identity);
		string log = Run("left");
		Assert.Equal(5, PlayerPrefs.GetInt("gems"));
		Assert.Equal("5", refs.UIGems.GetComponentInChildren<Text>().text);
		Assert.Contains("nr6GemCollect", log);
		Assert.Equal(1f, Sounds.Instance.GetComponents<AudioSource>()[6].pitch, 0.1f);
	}

	[Fact]
	public void Pause_stops_time_and_sounds_and_resume_finishes_the_roll()
	{
		Run("tap play");
		// The left key is held for exactly one frame. The roll starts but cannot finish before
		// home pauses the game, and clearing both lists ends the press.
		Host.keys.Add("left");
		Host.keysDown.Add("left");
		Host.Frame();
		Host.keys.Clear();
		Host.keysDown.Clear();
		string log = Run("home");
		Assert.Contains("Heyzap: show interstitial", log);
		Assert.Contains("nr14Pause", log);
		Assert.True(Refs.paused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(refs.UIPause.activeSelf);
		Assert.False(Sounds.Instance.GetComponents<AudioSource>()[0].isPlaying);
		// The interstitial that the pause showed closes, or fails, while the pause menu is open.
		Heyzap.HZInterstitialAd.Fetch();
		Heyzap.HZInterstitialAd.Show();
		Assert.Equal(0, Time.timeScale);
		Heyzap.HZInterstitialAd.Show();
		Assert.Equal(0, Time.timeScale);
		// A second of waiting while paused must not finish the roll, so the score is still 0.
		// After resume the roll completes and scores 1.
		Run("wait 1");
		Assert.Equal(0, Refs.score);
		log = Run("tap resume");
		Assert.Contains("nr15Unpause", log);
		Assert.False(Refs.paused);
		Assert.Equal(1, Time.timeScale);
		Assert.True(refs.UIPauseButton.activeSelf);
		Assert.Equal(1, Refs.score);
	}

	[Fact]
	public void Mute_toggles_and_silences()
	{
		Run("tap mute");
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		Assert.Equal("mute_on", refs.UIButtons.transform.Find("mute").GetComponent<Image>().sprite.name);
		// While muted, a whole roll must print no line containing "Sound:".
		Assert.DoesNotContain("Sound:", Run("tap play", "left"));
		// After a relaunch the saved mute is still on, so one more tap turns it off, to 0 and
		// mute_off.
		Launch();
		Run("tap mute");
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.Equal("mute_off", refs.UIButtons.transform.Find("mute").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void Leaderboard_shows_when_signed_in_else_asks_to_sign_in()
	{
		Assert.Contains("Play Games: leaderboards shown", Run("tap leaderboard"));
		// Launch(false) builds the scene without running a frame. leaderboard() is then called
		// directly, and the slice of Log after the mark holds only what that call printed.
		Launch(false);
		int from = Log.Length;
		refs.UIButtons.GetComponentInChildren<Btn_leaderboard>().leaderboard();
		string log = Log.Substring(from);
		Assert.Contains("Play Games: sign-in asked", log);
		Assert.DoesNotContain("leaderboards shown", log);
	}

	[Fact]
	public void Share_after_a_game_sends_the_picture_and_pays_a_new_best()
	{
		PlayAndFall();
		// The big camera's picture is dark where the score banner goes, plain where the logo goes.
		Color[] picture = (Color[])Private(refs.cameraBig.GetComponent<Camera>().targetTexture, "pixels");
		// The first 600 * 100 entries, the bottom 100 rows of a 600-wide picture, are set to black
		// before sharing.
		Array.Fill(picture, new Color(0, 0, 0), 0, 600 * 100);
		// Index 483 * 600 + 202 is the pixel at x 202, y 483, read back from bigTex below.
		Color sky = picture[483 * 600 + 202];
		string log = Run("tap share", "wait 1");
		// The shared picture lightens that pixel as r * 0.36 + 0.8. For example, a sky red of 0.5
		// must come out as 0.98, to 3 decimals.
		Assert.Equal(sky.r * 0.36f + 0.8f, ((Texture2D)Private(cube, "bigTex")).GetPixel(202, 483).r, 3);
		Assert.Contains("I just scored 2! Can you beat it? https://play.google.com/store/apps/details?id=com.telbetor.adventurecube", log);
		string png = Path.Combine(folderPath, "AdventureCube.png");
		Assert.Contains("EXTRA_STREAM\", android.net.Uri.parse(\"file://" + png, log);
		byte[] bytes = File.ReadAllBytes(png);
		// In the PNG format, bytes 16 to 19 and 20 to 23 hold the width and the height as
		// big-endian integers. Both must be 600.
		Assert.Equal(600, bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19]);
		Assert.Equal(600, bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23]);
		// Score 2 is a new best on a fresh save, so sharing pays Refs.shareReward into a gem count
		// that starts at 0.
		Assert.Equal(Refs.shareReward, PlayerPrefs.GetInt("gems"));
		Assert.True(end.gems.activeSelf);
		Assert.Equal("" + Refs.shareReward, end.gems.GetComponentInChildren<Text>().text);
		Assert.False(refs.UIButtons.transform.GetChild(10).GetChild(1).gameObject.activeSelf);
		Assert.True(Tappable("play") && Tappable("share"));
	}

	[Fact]
	public void Share_photo_always_attaches_the_picture()
	{
		// Unlike the plain share before any game in RuleTests, this path attaches the picture even
		// with best score 0.
		string log = Run("tap sharePhoto", "wait 1");
		Assert.Contains("My best score is 0! Can you beat it?", log);
		Assert.Contains("EXTRA_STREAM", log);
		Assert.True(Tappable("play"));
	}

	[Fact]
	public void Rewarded_ad_pays_the_reward_and_fetches_the_next()
	{
		PlayAndFall();
		Assert.True(end.reward.activeSelf);
		// The game over fetched an interstitial, so one is available by the time the reward is
		// tapped.
		Assert.True(Heyzap.HZInterstitialAd.IsAvailable());
		string log = Run("tap reward");
		Assert.Contains("Heyzap: show rewarded ad", log);
		Assert.Equal(Refs.reward, PlayerPrefs.GetInt("gems"));
		Assert.True(end.gems.activeSelf);
		Assert.Equal("" + Refs.reward, end.gems.GetComponentInChildren<Text>().text);
		Assert.True(Tappable("play"));
		Assert.Equal(1, Time.timeScale);
		// Searching only after the show message proves that the next fetch came after the show,
		// not the fetch printed at launch.
		Assert.Contains("Heyzap: fetch rewarded ad", log.Substring(log.IndexOf("show rewarded ad")));
	}

	[Fact]
	public void End_screen_offers_one_thing_with_one_pulse_a_showing()
	{
		string log = PlayAndFall();
		Assert.True(end.reward.activeSelf);
		// The pulse sound must print exactly once for the end screen's first showing.
		Assert.Single(log.Split('\n'), l => l.Contains("nr8UIEndButtonsPulse"));
		// Opening and closing the tutorial shows the end screen again, which must pulse once more
		// and still offer exactly one of the five objects.
		log = Run("tap tutorial", "tap tutorialClose", "wait 1");
		Assert.Single(log.Split('\n'), l => l.Contains("nr8UIEndButtonsPulse"));
		Assert.Equal(1, new[] { end.logo, end.gems, end.reward, end.new_char, end.gift }.Count(o => o.activeSelf));
	}

	[Fact]
	public void Unlock_from_the_end_screen_pays_and_selects_a_new_character()
	{
		// With 150 gems, the unlock leaves 50, so it costs 100.
		Prefs("gems", 150);
		PlayAndFall();
		string log = Run("tap newChar", "wait 1");
		Assert.Equal(50, PlayerPrefs.GetInt("gems"));
		int chosen = PlayerPrefs.GetInt("selectedChar");
		// The unlocked character is at index 2 or higher and below Scene.characters. It is saved
		// as owned under "char" plus its index and shown on the offer.
		Assert.InRange(chosen, 2, Scene.characters - 1);
		Assert.Equal(1, PlayerPrefs.GetInt("char" + chosen));
		Assert.Equal("character" + chosen, end.new_char.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite.name);
		Assert.Contains("nr16CubeJumpBegin", log);
		Assert.True(Tappable("play"));
	}

	[Fact]
	public void Gift_is_offered_at_its_step_and_pays()
	{
		// gStep 5 becomes 6 when play is tapped, which is the threshold for a gift of 50 in
		// RuleTests.
		Prefs("gStep", 5);
		Environment.SetEnvironmentVariable("HEYZAP_NO_FILL", "1");
		Launch();
		PlayAndFall();
		Assert.True(end.gift.activeSelf);
		int gems = PlayerPrefs.GetInt("gems");
		string log = Run("tap gift");
		Assert.Contains("nr19GiftSound", log);
		// Tapping the gift pays the current 50, lowers the next gift to 40 and clears both sG and
		// gStep.
		Assert.Equal(gems + 50, PlayerPrefs.GetInt("gems"));
		Assert.Equal(40, PlayerPrefs.GetInt("gift"));
		Assert.Equal(0, PlayerPrefs.GetInt("sG"));
		Assert.Equal(0, PlayerPrefs.GetInt("gStep"));
		Assert.False(end.gift.activeSelf);
		Assert.True(Tappable("play"));
		Run("tap play");
		Assert.True(cube.enabled);
	}

	[Fact]
	public void Character_select_shrinks_the_walls_and_scrolls_the_row()
	{
		string log = Run("tap charSelect", "wait 2");
		Assert.Contains("nr9CharSnap", log);
		// Character select shrinks the first child of wall 5 to zero and turns off its renderer.
		Assert.Equal(Vector3.zero, map.walls[5].transform.GetChild(0).localScale);
		Assert.False(map.walls[5].GetComponentInChildren<MeshRenderer>().enabled);
		Assert.True(refs.charSelect.activeSelf && refs.UICharSelect.activeSelf);
		Assert.False(cube.gameObject.activeSelf);
		Assert.Equal("unlocked", Scrolling.Instance.btn.sprite.name);
		Transform row = Scrolling.Instance.transform;
		// Slot 2 is not owned on a fresh save, so its cube shows the cubeDisabled texture.
		Assert.Same(Scrolling.Instance.cubeDisabled, row.GetChild(2).GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.mainTexture);
		// Slot 0's material must switch to another of the cube's standard textures within half a
		// second.
		Material blinking = row.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().sharedMaterial;
		Texture shown = blinking.mainTexture;
		Run("wait 0.5");
		Assert.NotSame(shown, blinking.mainTexture);
		Assert.Contains(blinking.mainTexture, cube.standardTextures);
		// Slots are 30 apart along x, so dragging by -300 settles on slot 2 with the row at -30 *
		// 2 = -60.
		log = Run("drag -300");
		Assert.Equal(2, Scrolling.selected);
		Assert.Equal(-60, row.localPosition.x, 1f);
		Assert.Contains("nr9CharSnap", log);
		Assert.Equal("locked", Scrolling.Instance.btn.sprite.name);
		Assert.Equal("" + Refs.toUnlock, Scrolling.Instance.btn.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void Selecting_an_unlocked_character_plays_with_it()
	{
		// A drag of -200 settles on slot 1, which is already owned, so select plays at once.
		Run("tap charSelect", "wait 2", "drag -200");
		Assert.Equal(1, Scrolling.selected);
		string log = Run("tap select", "wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("selectedChar"));
		Assert.Contains("nr16CubeJumpBegin", log);
		Assert.Same(cube.individualCubeTextures[1], cube.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture);
		Assert.False(refs.charSelect.activeSelf);
		// Leaving character select restores the wall that entering it had shrunk and hidden.
		Assert.Equal(Vector3.one, map.walls[5].transform.GetChild(0).localScale);
		Assert.True(map.walls[5].GetComponentInChildren<MeshRenderer>().enabled);
		Assert.True(cube.enabled && refs.UITutorial.activeSelf);
		Run("left");
		Assert.Equal(1, Refs.score);
	}

	[Fact]
	public void Buying_in_the_carousel_unlocks_and_shows_a_character()
	{
		Run("tap charSelect", "wait 2", "drag -300");
		// Slot 2 cannot be bought with the fresh gem count. With 120 gems the purchase leaves 20.
		Assert.Contains("nr10NotEnoughGems", Run("tap select"));
		Prefs("gems", 120);
		Run("tap select");
		Assert.Equal(20, PlayerPrefs.GetInt("gems"));
		int chosen = PlayerPrefs.GetInt("selectedChar");
		Assert.InRange(chosen, 2, Scene.characters - 1);
		Assert.Equal(1, PlayerPrefs.GetInt("char" + chosen));
		// Scrolling stays disabled while the bought character is shown. After 3 seconds the row is
		// centred on it at -30 * chosen, that slot has moved to z -20, and scrolling is enabled
		// again.
		Assert.False(Scrolling.Instance.enabled);
		Run("wait 3");
		Transform slot = Scrolling.Instance.transform.GetChild(chosen);
		Assert.Equal(-30 * chosen, Scrolling.Instance.transform.localPosition.x, 1f);
		Assert.Equal(-20, slot.localPosition.z, 1f);
		Assert.True(Scrolling.Instance.enabled);
		Assert.True(Tappable("select"));
	}

	[Fact]
	public void Tutorial_screen_opens_and_closes_to_the_right_screen()
	{
		Run("tap tutorial");
		Assert.True(refs.UITutorialMain.activeSelf);
		Assert.False(refs.UIButtons.activeSelf || refs.UILogo.activeSelf || refs.UIGems.activeSelf);
		Run("tap tutorialClose");
		Assert.True(refs.UILogo.activeSelf && refs.UIButtons.activeSelf && refs.UIGems.activeSelf);
		Assert.False(refs.UITutorialMain.activeSelf);
		// Closed from the end screen, the tutorial returns to the end screen, not to the main menu
		// and logo.
		PlayAndFall();
		Run("tap tutorial", "tap tutorialClose");
		Assert.True(refs.UIEnd.activeSelf);
		Assert.False(refs.UILogo.activeSelf);
	}

	[Fact]
	public void Rate_and_Facebook_open_their_pages()
	{
		Assert.Contains("OpenURL: market://details?id=com.telbetor.adventurecube", Run("tap rate"));
		Assert.True(Tappable("rate"));
		string log = Run("tap facebook", "wait 1");
		// On its own, the Facebook tap tries the app link first and, a second later, the web page.
		Assert.Contains("OpenURL: fb://profile/", log);
		Assert.Contains("OpenURL: https://www.facebook.com/", log);
		Assert.True(Tappable("facebook"));
	}

	[Fact]
	public void Interstitial_listener_stops_time_while_shown()
	{
		// listener is the ads manager's private interstitial callback, called with the states it
		// handles. Show stops time, and both hide and failed start it again.
		var listener = (Heyzap.HZInterstitialAd.AdDisplayListener)Private(refs.GetComponent<AdsManager>(), "listener");
		listener("show", "default");
		Assert.Equal(0, Time.timeScale);
		listener("hide", "default");
		Assert.Equal(1, Time.timeScale);
		listener("show", "default");
		listener("failed", "default");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Camera_follows_the_cube_and_takes_the_map_colour()
	{
		// The background colour is picked from backgrounds by the map's standardTexture index, and
		// both cameras use it.
		Color32 colour = Camera.main.GetComponent<CameraFollow>().backgrounds[map.standardTexture];
		Assert.Equal((Color)colour, Camera.main.backgroundColor);
		Assert.Equal((Color)colour, refs.cameraBig.GetComponent<Camera>().backgroundColor);
		Vector3 from = Camera.main.transform.position;
		Run("tap play", "left", "wait 1");
		// One left roll and a second of waiting must move the main camera more than 2 units along
		// both x and z.
		Assert.True(Camera.main.transform.position.x > from.x + 2 && Camera.main.transform.position.z > from.z + 2);
		Replace(12, 1, map.tiles[4]);
		Run("left", "wait 3");
		Assert.Equal((Color)Camera.main.GetComponent<CameraFollow>().backgrounds[map.standardTexture], refs.cameraSmall.GetComponent<Camera>().backgroundColor);
	}

	[Fact]
	public void Native_ad_impression_runs_its_handler_on_the_main_thread()
	{
		var ad = new NativeAd();
		int thread = -1;
		ad.NativeAdWillLogImpression = () => thread = Environment.CurrentManagedThreadId;
		var proxy = new NativeAdBridgeImpressionListenerProxy(ad, new AndroidJavaObject("com.facebook.ads.NativeAd"));
		// The impression comes in on another thread, and the handler must not run until Host.Frame
		// runs on the test's thread.
		var java = new Thread(() => proxy.Invoke("onLoggingImpression", new object[] { new AndroidJavaObject("ad") }));
		java.Start();
		java.Join();
		Assert.Equal(-1, thread);
		Host.Frame();
		Assert.Equal(Environment.CurrentManagedThreadId, thread);
		// A null handler and a null argument must pass through Invoke and the next frame without
		// throwing.
		ad.NativeAdWillLogImpression = null;
		proxy.Invoke("onLoggingImpression", new object[] { null });
		Host.Frame();
		Assert.Equal("4.8.2", SdkVersion.Build);
	}

	/// <summary>
	/// Splitting on a string gives one more piece than it has matches. For example, "a x b x" split
	/// on "x" gives 3 pieces, so 2 matches.
	/// </summary>
	static int Count(string log, string what) { return log.Split(what).Length - 1; }

	[Fact]
	public void Sounds_play_modes_and_forwarding_by_name()
	{
		Sounds sounds = Sounds.Instance;
		AudioSource[] audios = sounds.GetComponents<AudioSource>();
		Run("wait 0.5");
		sounds.currentSnapPitch = 1.2f;
		// Nine snap calls give only eight prints. The snap plays on the eight listed sources, each
		// at the set pitch of 1.2.
		for (int i = 0; i < 9; i++) sounds.playSoundSnap(0);
		foreach (int i in new[] { 0, 11, 12, 13, 23, 24, 25, 26 }) Assert.True(audios[i].isPlaying && audios[i].pitch == 1.2f);
		Assert.Equal(8, Count(Log, "nr0CubeSnap pitch 1.20"));

		SoundsPlay play = cube.GetComponentInChildren<SoundsPlay>();
		// A second queued call while the first still plays prints nothing, but playSound prints
		// again regardless.
		play.playSoundQueue(4);
		play.playSoundQueue(4);
		Assert.Equal(1, Count(Log, "nr4NoMove pitch 1.00"));
		play.playSound(4);
		Assert.Equal(2, Count(Log, "nr4NoMove pitch 1.00"));
		play.playSound(17);
		Assert.Contains("nr17CubeJumpChange", Log);
		// The pitched call leaves source 7 at a pitch between 0.9 and 1.1, and never exactly 1.
		play.playSoundPitched(7);
		play.playSoundPitched(7);
		Assert.Equal(2, Count(Log, "nr7GemsAdd"));
		Assert.NotEqual(1f, audios[7].pitch);
		Assert.InRange(audios[7].pitch, 0.9f, 1.1f);

		// The gift offer is inactive here, so the inactive children must be included to find its
		// local player.
		SoundsPlayLocal local = end.gift.GetComponentsInChildren<SoundsPlayLocal>(true)[0];
		local.playSoundQueue(0);
		local.playSoundQueue(0);
		Assert.Equal(1, Count(Log, "nr19GiftSound pitch 1.00"));
		local.playSoundPitched(0);
		Assert.InRange(local.GetComponent<AudioSource>().pitch, 0.9f, 1.1f);
	}
}
