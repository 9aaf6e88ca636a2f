/*
 * Tests the single rules behind the jobs by setting fields and PlayerPrefs directly and calling
 * game methods, on the same fresh launch as the job tests. Map odds and walls are tested through
 * NewLine, which appends one line to the live map. Other tests reach end-screen, gift, ads,
 * language and score branches by calling refs methods, toggling UIEnd or invoking private ad
 * listeners. Many tests still drive play through Run where a branch needs real rolls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
	/// <summary>
	/// Sets both odds, adds one line at the cube's position, and returns the tags of that line's
	/// tiles in child order.
	/// </summary>
	static string[] NewLine(float advanced, float empty)
	{
		map.advancedPossibility = advanced;
		map.emptyPosibility = empty;
		map.AddLine(cube.cubePos);
		Transform line = map.lines.Last().transform;
		return Enumerable.Range(0, line.childCount).Select(i => line.GetChild(i).gameObject.tag).ToArray();
	}

	[Fact]
	public void Map_chooses_plain_empty_and_spiked_tiles_by_its_odds()
	{
		Assert.All(NewLine(0, 0), tag => Assert.Equal("Untagged", tag));
		// With every tile advanced and none empty, the line must read empty, spike, empty, moving
		// spikes.
		string[] tags = NewLine(0, 100);
		Assert.Equal("TileEmpty", tags[0]);
		Assert.Contains(tags[1], new[] { "MovingSpikes", "SmashingSpikes" });
		Assert.Equal("TileEmpty", tags[2]);
		Assert.Equal("MovingSpikes", tags[3]);

		// Sixteen fully advanced lines are made, and the indices of those holding a smashing spike
		// must be at least 4 apart. For example, 0, 4 and 8 pass, while 0 and 3 fail.
		var smashing = Enumerable.Range(0, 16).Where(i => NewLine(100, 0).Count(t => t == "SmashingSpikes") > 0).ToList();
		for (int i = 1; i < smashing.Count; i++) Assert.True(smashing[i] - smashing[i - 1] >= 4);
		Assert.All(NewLine(100, 0), tag => Assert.Contains(tag, new[] { "MovingSpikes", "SmashingSpikes" }));
	}

	[Fact]
	public void Each_new_line_has_two_walls_and_gems_after_their_range()
	{
		map.gemsPossibility = 100;
		map.gemRangeMin = map.gemRangeMax = 3;
		map.Restart();
		int tiles = 0, gems = 0;
		for (int i = 0; i < 6; i++) {
			NewLine(0, 0);
			tiles += map.lines.Last().transform.childCount;
			Transform walls = map.walls.Last().transform;
			Assert.Equal(2, walls.GetComponentsInChildren<WallType>().Length);
			// Every child of a wall object besides its two WallType walls is counted as a gem.
			gems += walls.childCount - 2;
		}
		// A certain gem chance with a range of exactly 3 gives one gem per three tiles. For
		// example, 18 tiles give 6 gems.
		Assert.Equal(tiles / 3, gems);
		// Restart leaves 24 walls, and the six new lines make 30.
		Assert.Equal(30, map.walls.Count);
	}

	[Fact]
	public void Rows_fall_one_each_fall_time_and_restart_clears_the_map()
	{
		Run("tap play", "left");
		// The first roll starts row 1 falling, or has already emptied it. Three seconds later row
		// 2 follows, while row 3 stays.
		Assert.True(map.lines[1].transform.childCount == 0 || map.lines[1].GetComponentInChildren<TileFall>().enabled);
		Assert.False(map.lines[2].GetComponentInChildren<TileFall>().enabled);
		Run("wait 3");
		Assert.True(map.lines[2].transform.childCount == 0 || map.lines[2].GetComponentInChildren<TileFall>().enabled);
		Assert.False(map.lines[3].GetComponentInChildren<TileFall>().enabled);

		Run("left", "right");
		map.Restart();
		Run("wait 0.1");
		Assert.Equal(24, map.lines.Count);
		Assert.Equal(52, UnityEngine.Object.FindObjectsOfType(typeof(WallType)).Length);
		// Restart must also set firstTime back to true and the odds back to 7 and 20.
		Assert.True(MapGenerator.firstTime);
		Assert.Equal(7, map.advancedPossibility);
		Assert.Equal(20, map.emptyPosibility);
	}

	[Fact]
	public void Cube_stops_at_the_right_edge_and_dims_that_highlight()
	{
		// From the start, two right rolls reach the edge, so the third keeps score 2 and dims only
		// highlight 0.
		Run("tap play", "right", "right");
		Vector3 at = cube.transform.position;
		string log = Run("right");
		Assert.Equal(2, Refs.score);
		Assert.Equal(at, cube.transform.position);
		Assert.Contains("nr4NoMove", log);
		Transform highlights = HighLightsControl.Instance.transform;
		Assert.False(highlights.GetChild(0).GetComponent<MeshRenderer>().enabled);
		Assert.True(highlights.GetChild(1).GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void Cube_captures_the_screen_before_rolling_onto_an_empty_tile()
	{
		Camera small = refs.cameraSmall.GetComponent<Camera>();
		// Reads the pixel at (5, 5) of the small camera's target texture through a 1×1 texture.
		Color Pixel()
		{
			var t = new Texture2D(1, 1);
			RenderTexture.active = small.targetTexture;
			t.ReadPixels(new Rect(5, 5, 1, 1), 0, 0);
			return t.GetPixel(0, 0);
		}
		Run("tap play", "left");
		// Before any fall, that pixel is still the default Color.
		Assert.Equal(new Color(), Pixel());
		Replace(12, 1, map.tiles[4]);
		Run("left");
		Assert.Equal(small.backgroundColor, Pixel());
		Assert.False(HighLightsControl.Instance.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(small.enabled);
	}

	[Fact]
	public void A_lowered_smashing_spike_blocks_and_a_raised_one_smashes_when_it_comes_down()
	{
		Run("tap play");
		Transform spike = Replace(11, 1, map.tiles[3]).transform.GetChild(1);
		spike.localPosition = new Vector3(0, 0, 30);
		string log = Run("left");
		Assert.Equal(1, Refs.score);
		// With its spike moved to local z 30, the smashing tile takes the roll without ending the
		// game. Setting the spike back to zero ends it within 0.1 seconds.
		Assert.False(Refs.gameOver);
		spike.localPosition = Vector3.zero;
		log = Run("wait 0.1");
		Assert.True(Refs.gameOver);
		Assert.Contains("nr3CubeSmashFallingSpikes", log);
		Assert.Contains("Type=Smashing Spike", log);
		Run("wait 1");
		Assert.True(refs.UIEnd.activeSelf);

		Run("tap play");
		// A smashing tile with its spike where it was placed ends the game on the roll itself,
		// with the cube already back at (0, 5, 0).
		Replace(11, 1, map.tiles[3]);
		log = Run("left");
		Assert.Equal(new Vector3(0, 5, 0), cube.transform.position);
		Assert.Contains("nr2CubeSmashMovingSpikes", log);
		Assert.True(Refs.gameOver);
		Run("wait 1");
		Assert.True(refs.UIEnd.activeSelf);
	}

	[Fact]
	public void Moving_spikes_kill_on_arrival()
	{
		Run("tap play");
		Replace(11, 1, map.tiles[2]);
		string log = Run("left", "wait 1");
		Assert.Contains("nr2CubeSmashMovingSpikes", log);
		Assert.Contains("Type=Moving Spike", log);
		Assert.True(refs.UIEnd.activeSelf);
	}

	[Fact]
	public void Game_over_keeps_a_higher_best_and_shows_a_loaded_interstitial()
	{
		Prefs("best", 100);
		PlayAndFall();
		// A score of 2 keeps the saved best of 100, so ShareTexture.gems stays false.
		Assert.Equal(100, PlayerPrefs.GetInt("best"));
		Assert.False(ShareTexture.gems);
		string log = PlayAndFall();
		Assert.Contains("Heyzap: show interstitial", log);
		Assert.Equal(0, AdsManager.skaitliukas);

		// With ads set to 1, the relaunch and the next game must print no interstitial, banner or
		// promo. The slice of Log after the mark includes the launch output.
		Prefs("ads", 1);
		int from = Log.Length;
		Launch();
		log = PlayAndFall();
		Assert.DoesNotContain("interstitial", log);
		Assert.DoesNotContain("banner", Log.Substring(from));
		Assert.DoesNotContain("Promo", Log.Substring(from));
		Assert.Equal(0, AdsManager.skaitliukas);
	}

	[Fact]
	public void Next_follows_what_play_next_names()
	{
		// An empty playNext leaves both the game and the tutorial off. "charSelect" and
		// "playSelect" each change screens.
		Refs.playNext = "";
		refs.next();
		Assert.False(cube.enabled || refs.UITutorial.activeSelf);
		Refs.playNext = "charSelect";
		refs.next();
		Assert.False(refs.UIBackground.activeSelf);
		Assert.True(WallScale.Instance.enabled);
		Refs.playNext = "playSelect";
		refs.next();
		Assert.True(refs.UIBackground.activeSelf && refs.UITutorial.activeSelf && cube.enabled);
		Assert.False(refs.UICharSelect.activeSelf);
		Assert.Equal(1, AdsManager.skaitliukas);
	}

	[Fact]
	public void Gift_step_thresholds_follow_the_gift_size()
	{
		// Each gift size has its own gStep threshold. For example, at gift 40, gStep 9 leaves sG
		// at 0 and gStep 10 sets it to 1.
		foreach (var (gift, step) in new[] { (50, 6), (40, 10), (30, 13), (20, 16) }) {
			Prefs("gift", gift, "gStep", step - 1, "sG", 0);
			refs.checkGift();
			Assert.Equal(0, PlayerPrefs.GetInt("sG"));
			Prefs("gStep", step);
			refs.checkGift();
			Assert.Equal(1, PlayerPrefs.GetInt("sG"));
		}
	}

	[Fact]
	public void End_screen_offer_order()
	{
		// Offer turns UIEnd off and on again, so its choice runs anew each call. The one active
		// object is then returned.
		Launch(false);
		string Offer()
		{
			refs.UIEnd.SetActive(false);
			refs.UIEnd.SetActive(true);
			return new[] { end.logo, end.gems, end.reward, end.new_char, end.gift }.Single(o => o.activeSelf).name;
		}
		Prefs("sG", 1);
		Assert.Equal("giftOffer", Offer());
		// The gift is offered while sG is 1, and the next showing offers the reward. After the
		// incentivized ad was shown and sG cleared, the logo follows. 100 gems bring the
		// new-character offer, unless characters 2 to 4 are all owned.
		Assert.Equal("rewardOffer", Offer());
		Heyzap.HZIncentivizedAd.Show();
		Prefs("sG", 0);
		Assert.Equal("logo", Offer());
		Prefs("gems", 100);
		Assert.Equal("newCharOffer", Offer());
		Prefs("char2", 1, "char3", 1, "char4", 1);
		Assert.Equal("rewardOffer", Offer());
	}

	[Fact]
	public void Gift_shrinks_by_ten_down_to_twenty()
	{
		refs.UIEnd.SetActive(true);
		Btn_gift gift = end.gift.GetComponentsInChildren<Btn_gift>(true)[0];
		Prefs("gift", 30);
		gift.showGems();
		// Gems reach 50 after paying twice, 30 then 20, and a gift of 20 does not shrink further.
		Assert.Equal(20, PlayerPrefs.GetInt("gift"));
		gift.showGems();
		Assert.Equal(20, PlayerPrefs.GetInt("gift"));
		Assert.Equal(50, PlayerPrefs.GetInt("gems"));
	}

	[Fact]
	public void Rewarded_ad_failure_and_incomplete_show_the_logo_and_give_the_buttons_back()
	{
		// listener1 is the private rewarded-ad callback. Each failing state must restore the logo,
		// the buttons and time without paying gems.
		var listener = (Heyzap.HZIncentivizedAd.AdDisplayListener)Private(refs.GetComponent<AdsManager>(), "listener1");
		PlayAndFall();
		foreach (string state in new[] { "failed", "incentivized_result_incomplete" }) {
			refs.disableButtons(refs.UIButtons);
			end.logo.SetActive(false);
			Time.timeScale = 0;
			listener(state, "default");
			Assert.True(end.logo.activeSelf);
			Assert.True(Tappable("play"));
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(0, PlayerPrefs.GetInt("gems"));
		}
	}

	[Fact]
	public void Language_follows_the_phone()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try {
			string[] codes = { "FR", "ZH", "PT(PT)", "PT(BR)", "LT", "RU", "EN" };
			// de-DE has no code of its own and falls back to EN. The index runs (i + 1) % 7, so FR
			// is 1 and EN is 0.
			string[] cultures = { "fr-FR", "zh-CN", "pt-PT", "pt-BR", "lt-LT", "ru-RU", "de-DE" };
			for (int i = 0; i < codes.Length; i++) {
				CultureInfo.CurrentUICulture = new CultureInfo(cultures[i]);
				int from = Log.Length;
				Launch();
				Assert.Contains("Language=" + codes[i] + "\n", Log.Substring(from));
				Assert.Equal((i + 1) % 7, Localizations.lang);
			}
			CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
			Launch();
			Assert.Contains("Mon meilleur score est 0 !", Run("tap share", "wait 1"));
		} finally {
			// The culture is put back even if an assertion fails, so later tests keep the original
			// language.
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void In_game_score_shows_up_to_four_digits()
	{
		ScoreUpdate score = refs.UIInGameScore.transform.GetChild(0).GetComponent<ScoreUpdate>();
		score.updateScore(1234);
		Assert.Equal("1234", string.Concat(Enumerable.Range(0, 4).Select(i => score.transform.GetChild(i).GetComponent<Image>().sprite.name)));
		// Four digits shift the score left by 3 * 13.77 = 41.31. Five digits, as in 10000, hide
		// all four images.
		Assert.Equal(-3 * 13.77f, score.GetComponent<RectTransform>().anchoredPosition.x, 2);
		score.updateScore(10000);
		Assert.All(Enumerable.Range(0, 4), i => Assert.False(score.transform.GetChild(i).GetComponent<Image>().enabled));
	}

	[Fact]
	public void Select_button_label_follows_the_slot()
	{
		Run("tap charSelect", "wait 2");
		Prefs("char1", 0, "char3", 1);
		Transform row = Scrolling.Instance.transform;
		Image btn = Scrolling.Instance.btn;
		foreach (var (slot, sprite, label) in new[] { (0, "unlocked", ""), (1, "fb", ""), (2, "locked", "" + Refs.toUnlock), (3, "unlocked", "") }) {
			// Slots sit 30 apart, so placing the row at -30 * slot and running one frame selects
			// that slot.
			row.localPosition = new Vector3(-30 * slot, 0, 0);
			Host.Frame();
			Assert.Equal(slot, Scrolling.selected);
			Assert.Equal(sprite, btn.sprite.name);
			Assert.Equal(label, btn.GetComponentInChildren<Text>().text);
		}
	}

	[Fact]
	public void Share_before_any_game_sends_no_picture()
	{
		string log = Run("tap share", "wait 1");
		Assert.Contains("My best score is 0! Can you beat it?", log);
		Assert.DoesNotContain("EXTRA_STREAM", log);
		// Before any game there is no picture to send, so no file is written and no gems are paid.
		Assert.False(File.Exists(Path.Combine(folderPath, "AdventureCube.png")));
		Assert.Equal(0, PlayerPrefs.GetInt("gems"));
		Assert.True(Tappable("share"));
	}

	[Fact]
	public void Facebook_skips_the_web_page_when_the_app_opened()
	{
		// Pausing right after the tap counts as the app having opened, so the web page is never
		// tried.
		string log = Run("tap facebook", "home", "wait 1");
		Assert.Contains("OpenURL: fb://profile/", log);
		Assert.DoesNotContain("https://", log);
		Assert.True(Tappable("facebook"));
	}
}
