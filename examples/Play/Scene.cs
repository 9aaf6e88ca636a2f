// The host's part: the scene that Unity would load, built in code from blank placeholder art, and the
// player's typed commands, each followed by the frames it needs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Create sets every field and reference in the scene, and Run then drives it. TapButton can reach
/// only the buttons that Tap registered, and Show reads only the panels that Create stored in Refs.
/// </summary>
public class Scene
{
	/// <summary>
	/// Create makes this many per-character textures, mesh filters, sprites and row slots, so those
	/// lists have matching indexes. Slot 1's Facebook badge needs at least two characters.
	/// </summary>
	public const int characters = 5;
	/// <summary>
	/// Keyed by the name given to Tap, so a second Tap with the same name would replace the first.
	/// TapButton and Show read it.
	/// </summary>
	readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

	public static Scene Build()
	{
		// The reset comes first and Load comes last, so every object and field that Create sets is
		// in place before Load runs.
		Host.NewScene();
		var scene = new Scene();
		scene.Create();
		Host.Load();
		return scene;
	}

	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		// With worldPositionStays false the child keeps its default local position under the
		// parent. A null parent leaves the object at the root.
		go.transform.SetParent(parent, false);
		return go;
	}

	static Texture2D Texture(int width, int height, Color color)
	{
		var t = new Texture2D(width, height);
		// Fills each pixel one by one: an 8 by 8 texture takes 64 SetPixel calls, and a 600 by 30
		// one takes 18000.
		for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) t.SetPixel(x, y, color);
		return t;
	}

	static Sprite Sprite(string name)
	{
		// A 4 by 4 white sprite whose rect covers the whole texture, with its pivot at the
		// bottom-left corner.
		Sprite s = UnityEngine.Sprite.Create(Texture(4, 4, new Color(1, 1, 1)), new Rect(0, 0, 4, 4), Vector2.zero);
		s.name = name;
		return s;
	}

	/// <summary>
	/// The sample count is seconds times the 44100 Hz rate, so 0.3 seconds gives 13230 samples on
	/// one channel, not streamed.
	/// </summary>
	static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	/// <summary>
	/// Only mainTexture is set. Material(null) gives a material with no texture.
	/// </summary>
	static Material Material(Texture texture) { return new Material { mainTexture = texture }; }

	// An animator with the clips whose ends send events: a state, then its events ("method=argument").
	static void Animate(GameObject go, params string[] clips)
	{
		Animator animator = go.AddComponent<Animator>();
		// Arguments come in pairs of a state name and its event string, so an odd count would
		// index past the end. A call with no clips still adds an Animator that has none.
		for (int i = 0; i < clips.Length; i += 2) {
			// Each clip is 0.5 s long. Events are separated by spaces, and "playSound=16" becomes
			// the event playSound with the int 16. A part after '=' that is not an integer makes
			// int.Parse throw.
			animator.AddClip(clips[i], 0.5f, clips[i + 1].Split(' ', StringSplitOptions.RemoveEmptyEntries)
				.Select(e => e.Contains('=') ? new AnimationEvent(e.Split('=')[0], int.Parse(e.Split('=')[1])) : new AnimationEvent(e)).ToArray());
		}
	}

	// A button whose click calls the named method of its handler script.
	GameObject Tap<T>(string name, Transform parent, string method) where T : MonoBehaviour
	{
		// The handler T sits on the button's own object, which is where GetComponent<T> finds it.
		GameObject go = Make(name, parent, typeof(Image), typeof(Button), typeof(T));
		Button button = go.GetComponent<Button>();
		// CreateDelegate binds the method of that name on the handler. It throws if that method
		// doesn't match UnityAction, meaning no parameters and a void return.
		button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), go.GetComponent<T>(), method));
		buttons[name] = button;
		return go;
	}

	static GameObject Mesh(string name, Transform parent, Material material)
	{
		GameObject go = Make(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
		// Each mesh object gets its own empty Mesh. The material may be null, as with the
		// character meshes.
		go.GetComponent<MeshFilter>().sharedMesh = new Mesh();
		go.GetComponent<MeshRenderer>().sharedMaterial = material;
		return go;
	}

	static GameObject Box(string name, Transform parent, Vector3 size)
	{
		GameObject go = Make(name, parent, typeof(BoxCollider));
		// In the collider stub, overlap is tested between boxes of this size centred on world
		// positions.
		go.GetComponent<BoxCollider>().size = size;
		return go;
	}

	// A map template that falls with TileFall.
	static GameObject Template(string name, string tag, Material material)
	{
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		// Templates made with a null material, the empty tile and the gem, get no renderer at all.
		if (material != null) go.AddComponent<MeshRenderer>().sharedMaterial = material;
		TileFall fall = go.AddComponent<TileFall>();
		fall.accelerator = 1.05f;
		// The fall is switched off, so a template doesn't move until some other code enables its
		// TileFall.
		fall.enabled = false;
		return go;
	}

	void Create()
	{
		var white = new Color(1, 1, 1);
		// Three standard colours. The cube's textures and trails and the tile material all use
		// these textures.
		var standard = new List<Texture> { Texture(8, 8, new Color(0.9f, 0.3f, 0.3f)), Texture(8, 8, new Color(0.3f, 0.9f, 0.3f)), Texture(8, 8, new Color(0.3f, 0.3f, 0.9f)) };
		var tileMaterial = Material(standard[0]);

		// Sounds: 27 sources, silent clips named after the sounds.
		GameObject soundsObject = Make("Sounds", null);
		for (int i = 0; i < 27; i++) soundsObject.AddComponent<AudioSource>();
		Sounds sounds = soundsObject.AddComponent<Sounds>();
		// Reflection gives every public AudioClip field of Sounds a 0.3 s clip named after the
		// field. This includes nr19GiftSound, which the gift reads later, so this step must stay
		// ahead of that.
		foreach (var field in typeof(Sounds).GetFields().Where(f => f.FieldType == typeof(AudioClip))) field.SetValue(sounds, Clip(field.Name, 0.3f));
		sounds.snapPitchChange = 0.05f;
		sounds.currentSnapPitch = 1f;

		Make("EventSystem", null, typeof(EventSystem));
		Make("Localizations", null, typeof(Localizations));
		GameObject manager = Make("GameManager", null, typeof(Refs), typeof(PauseGameScript), typeof(AdsManager));
		Refs refs = manager.GetComponent<Refs>();
		GameObject wallScale = Make("WallScale", null, typeof(WallScale));
		// WallScale subtracts scaleSpeed times deltaTime from a scale of 1, so at 2 the walls
		// shrink to nothing in 0.5 s. The component starts disabled.
		wallScale.GetComponent<WallScale>().scaleSpeed = 2f;
		wallScale.GetComponent<WallScale>().enabled = false;

		// The highlights beside the cube.
		GameObject highlights = Make("HighLights", null, typeof(HighLightsControl));
		// HighLightsControl drives child 0 as the left highlight and child 1 as the right one, so
		// these two lines must stay in this order.
		Mesh("left", highlights.transform, Material(null));
		Mesh("right", highlights.transform, Material(null));

		// UI
		Transform canvas = Make("Canvas", null).transform;
		refs.UIBackground = Make("UIBackground", canvas, typeof(Image));
		refs.UIButtons = Make("UIButtons", canvas, typeof(NextPlay), typeof(Disable), typeof(EnableButtons));
		// At the end of ui_buttons_disappear, nextPlay and then disable are sent, both with no
		// argument.
		Animate(refs.UIButtons, "ui_buttons_disappear", "nextPlay disable");
		Transform ui = refs.UIButtons.transform;
		Tap<Btn_play>("play", ui, "btn_play");
		Tap<Btn_charSelect>("charSelect", ui, "btn_charSelect");
		Tap<Btn_leaderboard>("leaderboard", ui, "leaderboard");
		Btn_mute mute = Tap<Btn_mute>("mute", ui, "toggleMute").GetComponent<Btn_mute>();
		mute.muteOn = Sprite("mute_on");
		mute.muteOff = Sprite("mute_off");
		Tap<Btn_tutorial>("tutorial", ui, "tutorial");
		Tap<Btn_RateButton>("rate", ui, "rate");
		Tap<Btn_Facebook>("facebook", ui, "fb");
		Tap<Btn_sharePhoto>("sharePhoto", ui, "share");
		Make("score", ui, typeof(Text), typeof(ScoreUpdate1));
		Make("best", ui, typeof(Text), typeof(BestScoreUpdate));
		// The share button's click calls reset. Its picture and reward children hang under it.
		GameObject share = Tap<Btn_share>("share", ui, "reset");
		share.AddComponent<ShareTexture>();
		Make("picture", share.transform, typeof(RawImage));
		Make("reward", share.transform, typeof(Text), typeof(ShareRewardTextUpdate));

		refs.UIGems = Make("UIGems", canvas, typeof(GemsUpdate));
		// The animator has no clips, but it gives GemsUpdate.updateGemsWitAnimation an Animator to
		// play on.
		Animate(refs.UIGems);
		// GemsUpdate writes the total into the first Text it finds in its children, which is this
		// one.
		Make("count", refs.UIGems.transform, typeof(Text));
		refs.UILogo = Make("UILogo", canvas, typeof(Image), typeof(Disable));
		Animate(refs.UILogo, "ui_logo_disappear", "disable");

		refs.UIEnd = Make("UIEnd", canvas, typeof(UIEndButtonsIdle), typeof(Disable), typeof(EnableButtons));
		// ui_end_appear sends playPulseSound with 8 and then playIdle. ui_end_disappear sends
		// disable.
		Animate(refs.UIEnd, "ui_end_appear", "playPulseSound=8 playIdle", "ui_end_disappear", "disable");
		refs.UIEnd.SetActive(false);
		UIEndButtonsIdle end = refs.UIEnd.GetComponent<UIEndButtonsIdle>();
		end.logo = Make("logo", refs.UIEnd.transform, typeof(Image));
		end.gems = Make("gems", refs.UIEnd.transform);
		Transform gemsRow = Make("row", end.gems.transform).transform;
		Make("icon", gemsRow, typeof(Image));
		Make("plus", gemsRow, typeof(Image));
		Make("amount", gemsRow, typeof(Text));
		end.reward = Make("rewardOffer", refs.UIEnd.transform);
		// The reward button calls showReward, and its amount child carries both a Text and
		// RewardTextUpdate.
		Make("amount", Tap<Btn_reward>("reward", end.reward.transform, "showReward").transform, typeof(Text), typeof(RewardTextUpdate));
		end.new_char = Make("newCharOffer", refs.UIEnd.transform);
		GameObject newChar = Tap<Btn_newchar_end>("newChar", end.new_char.transform, "newChar");
		newChar.AddComponent<NewCharImageChange>();
		Animate(newChar, "new_char_activated", "unlockHero jumpCube");
		Make("label", newChar.transform, typeof(Text));
		Make("character", newChar.transform, typeof(Image)).GetComponent<Image>().sprite = Sprite("new_char");
		end.gift = Make("giftOffer", refs.UIEnd.transform);
		GameObject gift = Tap<Btn_gift>("gift", end.gift.transform, "getGift");
		// This clip is the one that the reflection step filled in.
		gift.AddComponent<AudioSource>().clip = sounds.nr19GiftSound;
		gift.AddComponent<SoundsPlayLocal>();
		Animate(gift, "gift_activated", "playSound=0 showGems");
		gift.GetComponent<Btn_gift>().gems = end.gems;
		gift.GetComponent<Btn_gift>().gift = end.gift;

		refs.UITutorial = Make("UITutorial", canvas, typeof(Image));
		refs.UITutorial.SetActive(false);
		refs.UIInGameScore = Make("UIInGameScore", canvas);
		// Four digit images under the score, each with a RectTransform.
		GameObject digits = Make("digits", refs.UIInGameScore.transform, typeof(RectTransform), typeof(ScoreUpdate));
		for (int i = 0; i < 4; i++) Make("digit" + i, digits.transform, typeof(RectTransform), typeof(Image));
		// The sprites are named "0" to "9", so scoreNumbers[d] is the sprite for digit d.
		digits.GetComponent<ScoreUpdate>().scoreNumbers = Enumerable.Range(0, 10).Select(i => Sprite("" + i)).ToList();
		refs.UIInGameScore.SetActive(false);

		refs.UICharSelect = Make("UICharSelect", canvas, typeof(NextPlay), typeof(EnableButtons));
		Animate(refs.UICharSelect, "ui_charselect_disappear", "nextPlay");
		GameObject select = Tap<Btn_select>("select", refs.UICharSelect.transform, "btn_select");
		Make("price", select.transform, typeof(Text));
		refs.UICharSelect.SetActive(false);
		refs.UIPause = Make("UIPause", canvas);
		Tap<Btn_unpause>("resume", refs.UIPause.transform, "unpause");
		refs.UIPause.SetActive(false);
		refs.UIPauseButton = Make("UIPauseButton", canvas, typeof(EnableButtons));
		Tap<Btn_pause>("pause", refs.UIPauseButton.transform, "pause");
		refs.UIPauseButton.SetActive(false);
		refs.UITutorialMain = Make("UITutorialMain", canvas);
		Tap<Btn_tutorialMainClose>("tutorialClose", refs.UITutorialMain.transform, "tutorialClose");
		refs.UITutorialMain.SetActive(false);

		// The cube: targetpoint, and the animated child holding the mesh.
		var individual = new List<Texture>();
		// The red channel steps by 0.1 per character, from 0 for character 0 to 0.4 for character
		// 4, so each character's texture differs.
		for (int i = 0; i < characters; i++) individual.Add(Texture(8, 8, new Color(0.1f * i, 0.5f, 0.5f)));
		GameObject meshes = Host.Prefab("characterMeshes");
		// Mesh filter i belongs to character i. These meshes get no material.
		var meshFilters = Enumerable.Range(0, characters).Select(i => Mesh("character" + i, meshes.transform, null).GetComponent<MeshFilter>()).ToList();
		GameObject cubeObject = Make("cube", null, typeof(CubeControl), typeof(BoxCollider));
		cubeObject.GetComponent<BoxCollider>().size = new Vector3(8, 10, 8);
		Make("targetpoint", cubeObject.transform);
		// The cube's mesh sits two levels down, under holder and then animated, and GameOver and
		// SoundsPlay on animated receive the clip events.
		GameObject animated = Make("animated", Make("holder", cubeObject.transform).transform, typeof(GameOver), typeof(SoundsPlay));
		// Three clips: cube_jump sends changeCube and then playSound with 16, while both game-over
		// clips send gameOver.
		Animate(animated, "cube_jump", "changeCube playSound=16", "gameOverSmash", "gameOver", "gameOverSpikes", "gameOver");
		Mesh("mesh", animated.transform, Material(standard[0]));
		CubeControl cube = cubeObject.GetComponent<CubeControl>();
		cube.standardTextures = standard;
		// ToList makes separate lists, so changing the trail list leaves the texture list alone.
		// The textures inside them are the same objects.
		cube.standardCubeTrails = standard.ToList();
		cube.individualCubeTextures = individual;
		cube.individualCubeTrails = individual.ToList();
		cube.cubeMeshFilters = meshFilters;
		cube.cubeSprites = Enumerable.Range(0, characters).Select(i => Sprite("character" + i)).ToList();
		cube.cubeSpeed = 450;
		cube.cubeSize = 10;
		cube.fallSpeed = 20;
		cube.accelerator = 1.05f;
		cube.dieAngle = 45;
		cube.tutorial = refs.UITutorial;
		cube.logo_share = Texture(196, 100, new Color(1, 1, 1, 0.8f));
		cube.score_shares = Enumerable.Range(0, 7).Select(i => Texture(600, 30, new Color(0, 0, 0, 0.5f))).ToList();
		cube.numbers = Texture(540, 54, white);

		// The map and its templates.
		var tiles = new List<GameObject> { Template("tile", "Untagged", tileMaterial), Template("tile2", "Untagged", tileMaterial) };
		GameObject moving = Template("movingSpikes", "MovingSpikes", tileMaterial);
		GameObject movingSpikes = Mesh("spikes", moving.transform, tileMaterial);
		movingSpikes.AddComponent<RandomAnimationStart>();
		Animate(movingSpikes);
		// The spikes' collider is 8 by 2 by 8, the same size as the empty tile's.
		Box("moving_spikes_b", movingSpikes.transform, new Vector3(8, 2, 8));
		GameObject smashing = Template("smashingSpikes", "SmashingSpikes", tileMaterial);
		Mesh("base", smashing.transform, tileMaterial);
		GameObject spike = Mesh("spike", smashing.transform, tileMaterial);
		SmashingFall spikeFall = spike.AddComponent<SmashingFall>();
		spikeFall.accelerator = 1.05f;
		// Like the template's TileFall, the spike's own SmashingFall starts switched off.
		spikeFall.enabled = false;
		spike.AddComponent<RandomAnimationStart1>();
		Animate(spike);
		Box("smashing_spikes_b", spike.transform, new Vector3(8, 2, 8));
		GameObject empty = Template("tileEmpty", "TileEmpty", null);
		empty.AddComponent<BoxCollider>().size = new Vector3(8, 2, 8);
		tiles.AddRange(new[] { moving, smashing, empty });
		GameObject gem = Template("gem", "Untagged", null);
		// Only the child collider carries the "Gem" tag. The gem template itself stays Untagged.
		Box("gem", gem.transform, new Vector3(4, 4, 4)).tag = "Gem";
		GameObject wall = Template("wall", "Untagged", tileMaterial), wall2 = Template("wall2", "Untagged", tileMaterial);
		wall.AddComponent<WallType>();
		wall2.AddComponent<WallType>();
		MapGenerator map = Make("Map", null, typeof(MapGenerator)).GetComponent<MapGenerator>();
		map.tiles = tiles;
		map.wall = wall;
		map.wall2 = wall2;
		map.gem = gem;
		map.rows = 24;
		map.edge = 2;
		map.gemRangeMin = 5;
		map.gemRangeMax = 15;
		map.gemsPossibility = 50;
		map.fallTime = 3;
		// Both lists start empty, but they must not be null, because WallScale walks
		// MapGenerator.Instance.walls.
		map.lines = new List<GameObject>();
		map.walls = new List<GameObject>();

		// Cameras: the main one follows the cube; the screenshot ones render into their targets.
		GameObject mainCamera = Make("Main Camera", null, typeof(Camera), typeof(CameraFollow));
		// Unity's Camera.main finds the camera by this tag.
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3(-60, 100, -60);
		CameraFollow follow = mainCamera.GetComponent<CameraFollow>();
		follow.cube = cubeObject;
		follow.cameraSpeed = 5;
		follow.backgrounds = new List<Color32> { new Color32(200, 120, 120, 255), new Color32(120, 200, 120, 255), new Color32(120, 120, 200, 255) };
		refs.cameraBig = Make("cameraBig", null, typeof(Camera), typeof(CameraFollowScreenshots));
		// The screenshot cameras draw into 600 and 256 pixel square targets with a 24-bit depth
		// buffer. They are disabled, so they don't draw by themselves.
		refs.cameraBig.GetComponent<Camera>().targetTexture = new RenderTexture(600, 600, 24);
		refs.cameraBig.GetComponent<Camera>().enabled = false;
		refs.cameraSmall = Make("cameraSmall", null, typeof(Camera), typeof(CameraFollowScreenshots));
		refs.cameraSmall.GetComponent<Camera>().targetTexture = new RenderTexture(256, 256, 24);
		refs.cameraSmall.GetComponent<Camera>().enabled = false;

		// The character row: slot i holds its mesh; slot 1 also its Facebook badge.
		refs.charSelect = Make("charSelect", null);
		GameObject row = Make("row", refs.charSelect.transform, typeof(StandardCubeBlink), typeof(Scrolling), typeof(ScrollerTransitions));
		for (int i = 0; i < characters; i++) {
			// Each slot holds one mesh, textured with that character's own texture.
			GameObject slotMesh = Mesh("mesh", Make("slot" + i, row.transform).transform, Material(individual[i]));
			slotMesh.AddComponent<ReturnScrolling>();
			// When unlockJump1 ends, it sends returnScrolling to the ReturnScrolling component on
			// the same mesh.
			Animate(slotMesh, "unlockJump1", "returnScrolling");
			// The badge hangs under the slot, not under the mesh.
			if (i == 1) Make("facebook", slotMesh.transform.parent, typeof(Image));
		}
		row.GetComponent<StandardCubeBlink>().textureChangeTime = 0.5f;
		Scrolling scrolling = row.GetComponent<Scrolling>();
		// The Image that Scrolling changes is the select button's own Image.
		scrolling.btn = select.GetComponent<Image>();
		scrolling.locked = Sprite("locked");
		scrolling.unlocked = Sprite("unlocked");
		scrolling.fb = Sprite("fb");
		scrolling.cubeDisabled = Texture(8, 8, new Color(0.2f, 0.2f, 0.2f));
		scrolling.distance = 30;
		scrolling.speed = 100;
		scrolling.enabled = false;
		ScrollerTransitions transitions = row.GetComponent<ScrollerTransitions>();
		transitions.speed = 200;
		transitions.lerpSpeed = 5;
		transitions.slideForwardSpeed = 40;
		// WallScale enables and restarts ScrollerTransitions once the walls reach scale 0.
		transitions.enabled = false;
		refs.charSelect.SetActive(false);
		refs.additionalTiles = Make("additionalTiles", null);
		Mesh("tiles", refs.additionalTiles.transform, tileMaterial);
		// The character row and these extra tiles stay hidden until WallScale shows both.
		refs.additionalTiles.SetActive(false);
	}

	static void Frames(float seconds)
	{
		// The frame count is rounded from seconds over the step: with a step of 1/60 s, 0.25 s
		// gives 15 frames. Math.Round sends halves to even, and zero or negative seconds give no
		// frames.
		for (int i = 0; i < Math.Round(seconds / Host.step); i++) Host.Frame();
	}

	// Runs one typed command; false for quit.
	public bool Run(string line)
	{
		// Repeated spaces are dropped. Words after the second are ignored, and a blank line gives
		// the empty command.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		string arg = words.Length > 1 ? words[1] : "";
		switch (command) {
		case "tap": TapButton(arg); break;
		case "left":
		case "right":
			Host.keys.Add(command);
			// The key is held and newly pressed for exactly one frame, then cleared, so GetKeyDown
			// is true for that frame only.
			Host.keysDown.Add(command);
			Host.Frame();
			Host.keys.Clear();
			Host.keysDown.Clear();
			Frames(0.25f);
			break;
		case "touch":
			// Any argument but "left" touches the right side. On the default 1080 by 1920 screen,
			// the touch lands at x 270 or 810, y 960.
			var touch = new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(arg == "left" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2) };
			Host.touches.Add(touch);
			Host.Frame();
			touch.phase = TouchPhase.Ended;
			// Touch is a struct, so the changed copy must be written back into the list, or the
			// second frame would still see Began.
			Host.touches[0] = touch;
			Host.Frame();
			Host.touches.Clear();
			Frames(0.25f);
			break;
		case "drag":
			Host.mouseButton = true;
			Host.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			for (int i = 0; i < 10; i++) {
				Host.Frame();
				// The position moves a tenth of the argument after each frame. With "drag 300" the
				// frames see x 540, 570, up to 810, then the button is released.
				Host.mousePosition += new Vector3(float.Parse(arg) / 10, 0, 0);
			}
			Host.mouseButton = false;
			Frames(2);
			break;
		// The invariant culture means "0.5" parses with a dot whatever the machine's locale.
		case "wait": Frames(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
		case "home":
			Host.ApplicationPause();
			// PauseGame goes to the object that holds Refs, with an empty string argument, after
			// ApplicationPause and before the next frame.
			Refs.Instance.SendMessage("PauseGame", "");
			Host.Frame();
			break;
		case "show": Show(); break;
		case "quit": return false;
		case "": break;
		// Unknown commands print the help, and Run still returns true.
		default: Console.WriteLine("Commands: tap NAME, left, right, touch left, touch right, drag PIXELS, wait SECONDS, home, show, quit"); break;
		}
		return true;
	}

	// Press, release and click, as the event system does, then the frames of the menus' animations.
	void TapButton(string name)
	{
		Button button;
		// Names that were never registered, and buttons that are inactive or disabled, are
		// refused. Interactable is not checked here.
		if (!buttons.TryGetValue(name, out button) || !button.isActiveAndEnabled) {
			Console.WriteLine(name + " can't be tapped now");
			return;
		}
		var data = new PointerEventData(EventSystem.current);
		// The button is selected for the press and deselected afterwards, so a later tap starts
		// with nothing selected.
		EventSystem.current.SetSelectedGameObject(button.gameObject);
		foreach (IPointerDownHandler h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
		Host.Frame();
		foreach (IPointerUpHandler h in button.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
		button.OnPointerClick(data);
		Host.Frame();
		EventSystem.current.SetSelectedGameObject(null);
		// The clips are 0.5 s long, so 0.6 s of frames runs past their ends and lets their end
		// events fire.
		Frames(0.6f);
	}

	void Show()
	{
		Refs refs = Refs.Instance;
		// Keys that were never saved read as 0.
		Console.WriteLine("score " + Refs.score + ", best " + PlayerPrefs.GetInt("best") + ", gems " + PlayerPrefs.GetInt("gems") + ", character " + PlayerPrefs.GetInt("selectedChar"));
		var panels = new[] { refs.UIBackground, refs.UIButtons, refs.UIGems, refs.UILogo, refs.UIEnd, refs.UITutorial, refs.UIInGameScore, refs.UICharSelect, refs.UIPause, refs.UIPauseButton, refs.UITutorialMain, refs.charSelect };
		// activeInHierarchy is used, so a panel under an inactive parent counts as hidden.
		Console.WriteLine("shown: " + string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		// Unlike TapButton, this list also requires the button to be interactable.
		Console.WriteLine("can tap: " + string.Join(" ", buttons.Where(b => b.Value.isActiveAndEnabled && b.Value.interactable).Select(b => b.Key)));
	}
}
