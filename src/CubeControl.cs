/*
 * Moves a player cube across a grid of tiles. Touches or arrow keys call goLeft or goRight, which
 * check the bounds and the tile ahead in MapGenerator's lines, then start a roll that Update turns
 * 90 degrees about an edge pivot. When a roll completes, Update adds a point, lays a trail, raises
 * the map's odds and asks MapGenerator for a new line. Empty tiles and spikes found ahead or
 * through trigger collisions set Refs.gameOver. Update then waits for the cube to fall or shrink
 * past a limit, resets the map and camera and calls RestartGameOver, which saves and submits the
 * score, may show an ad and reopens the end UI. At death two extra cameras render once, and
 * makeBigScreen later builds a PNG share image from one of them.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Prime31;
using Heyzap;

public class CubeControl : MonoBehaviour 
{
	/// <summary>
	/// True while a roll is in progress; Update accepts no new move until the roll has reached 90
	/// degrees.
	/// </summary>
	private bool isMoving;
	/// <summary>
	/// Direction of the previous move, either "left" or "right"; changing direction clears the edge
	/// flag so the edge warning can play again.
	/// </summary>
	private string lastMove = string.Empty;

	public List<Texture> standardTextures;
	public List<Texture> standardCubeTrails;
	public List<Texture> individualCubeTextures;
	public List<Texture> individualCubeTrails;
	public List<MeshFilter> cubeMeshFilters;
	public List<Sprite> cubeSprites;
	/// <summary>
	/// Height at which the cube rests on the grid; every restart and every snap after a roll puts
	/// it back here.
	/// </summary>
	private float startY = 5.0f;
	public bool leaveTrails;
	public float cubeSpeed;
	public int cubeSize;
	public float fallSpeed;
	public float scaleSpeed;

	#region Variables for Pulse Scale


	/// <summary>
	/// Factor applied to fallSpeed on every frame while falling, so the fall speeds up
	/// geometrically.
	/// </summary>
	public float accelerator;
	public float pulseSpeed;
	public float maxPulseScale;
	#endregion

	public GameObject tutorial;

	/// <summary>
	/// Rotation limit, in the same degrees as angleCounter, used by the spike hit tests in
	/// OnTriggerEnter.
	/// </summary>
	public int dieAngle;
	public bool toFinish;

	public Text scoreText;

	/// <summary>
	/// Last instance to run Awake; other classes reach the cube through this.
	/// </summary>
	public static CubeControl Instance{get; private set;}

	/// <summary>
	/// Finger ids of touches still held, in the order they began; the most recent one decides the
	/// direction.
	/// </summary>
	private List<int> fingerIds;

	private bool scale;

	/// <summary>
	/// Makes sure the pre-fall screenshot is taken at most once per run; Restart and
	/// RestartGameOver clear it.
	/// </summary>
	private bool snatch;
	/// <summary>
	/// Static so that other classes can see the falling state; Update only drops the cube while
	/// this and Refs.gameOver are both set.
	/// </summary>
	public static bool fall = false;
	/// <summary>
	/// Degrees turned so far in the current roll; a roll ends when this reaches 90.
	/// </summary>
	private float angleCounter;
	private Vector3 pos;

	/// <summary>
	/// Pivot edge for the current roll: targetpoint after it has been shifted half a cube down and
	/// forward.
	/// </summary>
	private Vector3 pointPos;
	private Vector3 direction;
	/// <summary>
	/// Grid cell of the cube; a left step adds one to y and a right step adds one to x, and x + y
	/// is the row index into MapGenerator's lines, offset by 10.
	/// </summary>
	public Vector2 cubePos;
	public Texture2D tex;
	
	public Texture2D logo_share;
	
	public List<Texture2D> score_shares;
	
	public Texture2D numbers;

	/// <summary>
	/// Built in makeBigScreen at 600 by 600 and encoded into bytes1.
	/// </summary>
	private Texture2D bigTex;

	public byte[] bytes1;
	
	/// <summary>
	/// Column counter inside a row: it starts at 4, a left step subtracts one and a right step adds
	/// one, and halving it gives the tile child index.
	/// </summary>
	private int helper;

	/// <summary>
	/// Static copy of the selected character index, set only when that index is not zero.
	/// </summary>
	public static int texture;

	/// <summary>
	/// Set once the cube has been refused at the board edge, so the pulse and the queued sound play
	/// once per press; Update clears it when no touch or arrow key is held.
	/// </summary>
	private bool edge;
	private float defaultFallSpeed;

	private void Awake()
	{
		// Cached before any run, because each game-over fall multiplies fallSpeed and the restart
		// methods copy this back.
		defaultFallSpeed = fallSpeed;
		Instance = this;
		tex = null;
	}
	void Start()
	{
		fingerIds = new List<int> ();
		Restart ();
	}
	/// <summary>
	/// Applies the selected look: a preference of 0 uses mesh 0 with the map's standard texture,
	/// and any other index picks that entry from both cubeMeshFilters and individualCubeTextures,
	/// so both lists need an entry at that index.
	/// </summary>
	public void updateAppearance(){
		if (PlayerPrefs.GetInt ("selectedChar") != 0) {
			texture = PlayerPrefs.GetInt("selectedChar");
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshFilter>().sharedMesh = cubeMeshFilters[texture].sharedMesh;
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.mainTexture=individualCubeTextures[texture];
		} else{
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshFilter>().sharedMesh = cubeMeshFilters[0].sharedMesh;
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.mainTexture=standardTextures[MapGenerator.Instance.standardTexture];
		}
	}
	/// <summary>
	/// Puts the cube and shared game state back to their start values for the first run, called
	/// from Start. It disables this component at the end, so Update does nothing until another
	/// script enables it again.
	/// </summary>
	private void Restart()
	{
		fallSpeed = defaultFallSpeed;
		fingerIds.Clear ();
		snatch = false;
		lastMove = string.Empty;
		edge = false;

		toFinish = false;
		Sounds.Instance.currentSnapPitch = 1f;
		helper = 4;

		HighLightsControl.Instance.turnLeftOff ();
		HighLightsControl.Instance.turnRightOff ();

		HighLightsControl.disappear = false;
		
		transform.localScale= new Vector3(1f,1f,1f);

		Refs.score=0;
		updateScore (0);

		angleCounter=0;
		Refs.gameOver=false;

		if (PlayerPrefs.GetInt ("selectedChar") != 0) {
			texture = PlayerPrefs.GetInt("selectedChar");
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshFilter>().sharedMesh = cubeMeshFilters[texture].sharedMesh;
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.mainTexture=individualCubeTextures[texture];
		} else{
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshFilter>().sharedMesh = cubeMeshFilters[0].sharedMesh;
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.mainTexture=standardTextures[MapGenerator.Instance.standardTexture];
		}
		
		fall = false;
		scale = false;

		cubePos= new Vector2(0,0);
		transform.position = new Vector3 (0, startY, 0);
		HighLightsControl.Instance.transform.position = transform.position;

		transform.rotation=Quaternion.identity;
		
		foreach( Transform item in GetComponentsInChildren<Transform>() )
		{
			item.rotation = Quaternion.identity;
		}

		// Once disabled, no input is read and no roll runs until some other code sets enabled back
		// to true.
		GetComponent<CubeControl>().enabled=false;


	}

	/// <summary>
	/// Ends a run after the death animation. It stores the best score, submits it, handles the ad
	/// counter, resets cube, animator and highlights, and shows the end UI. Update calls it only
	/// after MapGenerator.Restart and the camera's restart.
	/// </summary>
	public void RestartGameOver()
	{
		fallSpeed = defaultFallSpeed; //Prettus nustatom kritimo greiti
		fingerIds.Clear ();
		isMoving = false;
		snatch = false;
		lastMove = string.Empty;
		edge = false;

		toFinish = false;
		angleCounter=0;
		Sounds.Instance.currentSnapPitch = 1f;
		helper = 4;

		// A new best sets ShareTexture.gems and saves at once, so the record survives the app
		// closing.
		if(PlayerPrefs.GetInt("best") < Refs.score)
		{
			ShareTexture.gems = true;
			PlayerPrefs.SetInt("best", Refs.score);
			PlayerPrefs.Save();
		}

		PlayGameServices.submitScore ("YOUR_LEADERBOARD_ID", Refs.score, string.Empty);

		// An ad is shown only when the counter has reached one, the "ads" preference is zero or
		// less and an interstitial is ready. If none is ready one is fetched, and in every case
		// the counter goes back to zero.
		if(AdsManager.skaitliukas >= 1)
		{
			if(PlayerPrefs.GetInt("ads") <= 0)
			{
				if(HZInterstitialAd.IsAvailable())
				{
					AdsManager.skaitliukas = 0;
					HZInterstitialAd.Show();
				}
				else
				{
					AdsManager.skaitliukas=0;
					HZInterstitialAd.Fetch();
				}
			}
			else
				AdsManager.skaitliukas = 0;
		}

		HighLightsControl.Instance.transform.GetChild (0).gameObject.SetActive (true);
		HighLightsControl.Instance.transform.GetChild (1).gameObject.SetActive (true);

		HighLightsControl.Instance.turnLeftOff ();
		HighLightsControl.Instance.turnRightOff ();
		
		HighLightsControl.disappear = false;
		
		transform.localScale= new Vector3(1f,1f,1f);

		angleCounter=0;
		Refs.gameOver=false;

		if (PlayerPrefs.GetInt ("selectedChar") != 0) {
			texture = PlayerPrefs.GetInt("selectedChar");
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshFilter>().sharedMesh = cubeMeshFilters[texture].sharedMesh;
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.mainTexture=individualCubeTextures[texture];
		} else{
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshFilter>().sharedMesh = cubeMeshFilters[0].sharedMesh;
			transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.mainTexture=standardTextures[MapGenerator.Instance.standardTexture];
		}
		// Both death triggers are cleared so that a trigger left unconsumed cannot replay its
		// animation in the next run.
		GetComponentInChildren<Animator>().ResetTrigger("gameOverSmash");
		GetComponentInChildren<Animator>().ResetTrigger("gameOverSpikes");
		fall = false;
		scale = false;

		GetComponentInChildren<Animator>().transform.localScale=new Vector3(1f,1f,1f);
		GetComponentInChildren<Animator>().transform.localPosition=new Vector3(0f,0f,0f);
		GetComponentInChildren<Animator>().Play("cube_pulse",-1,0);
		
		cubePos= Vector2.zero;
		transform.position = new Vector3 (0, startY, 0);
		// Puts the pivot marker back at the cube's centre; goLeft and goRight shift it from here
		// at the start of each roll.
		transform.Find("targetpoint").position = transform.position;
		HighLightsControl.Instance.transform.position = transform.position;
		
		transform.rotation=Quaternion.identity;
		
		foreach( Transform item in GetComponentsInChildren<Transform>() )
		{
			item.rotation = Quaternion.identity;
		}

		GetComponent<CubeControl>().enabled=false;
		Refs.Instance.UIBackground.SetActive (true);
		Refs.Instance.UIEnd.SetActive (true);
		Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_appear", -1,0);
		Refs.Instance.UIButtons.SetActive (true);
		updateScore (0);
		Refs.Instance.UIInGameScore.SetActive (false);
		Refs.playNext = string.Empty;
	}

	/// <summary>
	/// Runs on the first move of a run while MapGenerator.firstTime is set. It hides the tutorial
	/// and the background, shows the score and pause button, and paints the trail on the starting
	/// tile in row 10. Then it clears the flag, so later moves skip it.
	/// </summary>
	private void firstTime()
	{
		if (MapGenerator.firstTime) {
			angleCounter = 0f;
			toFinish = false;
			Refs.Instance.UIPauseButton.SetActive (true);
			if (leaveTrails) {
				GameObject line = MapGenerator.Instance.lines [10].transform.GetChild(2).gameObject;
				if (PlayerPrefs.GetInt ("selectedChar") == 0) {
					if (line.GetComponent<MeshRenderer> () != null) {
						line.transform.GetChild(0).GetComponent<MeshRenderer> ().material.mainTexture = standardCubeTrails [MapGenerator.Instance.standardTexture];
					}
				} else {
					if (line.GetComponent<MeshRenderer> () != null) {
						line.transform.GetChild(0).GetComponent<MeshRenderer> ().material.mainTexture=individualCubeTrails [PlayerPrefs.GetInt ("selectedChar")] ;
					}
				}
			}
			MapGenerator.firstTime = false;
			tutorial.SetActive (false);
			Refs.Instance.UIBackground.SetActive (false);
			Refs.Instance.UIInGameScore.SetActive (true);
		}
	}

	/// <summary>
	/// Tries a step that raises cubePos.y by one. It is allowed while |x − (y + 1)| stays below
	/// edge + 1; with edge 2 at (0, 2) the value is |0 − 3| = 3, which is not below 3, so the step
	/// is refused. The target tile comes from row 10 + x + y + 1, column floor((helper − 1) / 2).
	/// </summary>
	private void goLeft()
	{

		firstTime ();
		toFinish = false;

		if ((Mathf.Abs (cubePos.x - (cubePos.y + 1f)) < MapGenerator.Instance.edge+1)) {
			// With helper 4 the column is (4 − 1) / 2 = 1 in integer division; after the step
			// helper is 3 and the trail in Update uses 3 / 2 = 1, the same tile.
			GameObject line = MapGenerator.Instance.lines [(int)(10 + cubePos.x + cubePos.y + 1f)].transform.GetChild (Mathf.FloorToInt ((helper - 1) / 2)).gameObject;
			if (line != null) {
				if (line.tag != "SmashingSpikes") {

					// An empty tile ahead means the cube will fall there, so the screenshot is
					// taken now, before the fall starts.
					if (line.tag == "TileEmpty" && !snatch) {
						snatch = true;
						StartCoroutine (captureWithoutTransition ());
					}

					HighLightsControl.Instance.turnLeftOn ();
					HighLightsControl.Instance.turnRightOn ();
		

					isMoving = true;
					// cubeSize / 2 is integer division, so an odd cubeSize is rounded down. The
					// marker moves to the bottom edge on the side of travel, which is where the
					// cube rotates.
					transform.Find ("targetpoint").Translate (0, -cubeSize / 2, cubeSize / 2); // vidurio taska perstumiame ta puse, kuria keliausime
					pointPos = transform.Find ("targetpoint").position; // vidurio taskas 
					direction = Vector3.right; // kryptis
					
					
					cubePos += new Vector2(0, 1);
					helper--;

					// Left steps raise the snap pitch and right steps lower it, so the pitch
					// follows how far the cube is from its start column.
					Sounds.Instance.currentSnapPitch+=Sounds.Instance.snapPitchChange;

					if (lastMove != "left") {
						edge = false;
					}
					lastMove = "left";
				} else {
					// On a spike tile the move ends the run when the tile's second child has a
					// local z of at most 20. Otherwise the step goes ahead as on an ordinary tile.
					if (line.transform.GetChild (1).localPosition.z <= 20f) {
						Sounds.Instance.playSound (2);
						GetComponentInChildren<Animator> ().SetTrigger ("gameOverSpikes");
						StartCoroutine ("captureTransition");
						Refs.gameOver = true;
					} else {
						
						HighLightsControl.Instance.turnLeftOn ();
						HighLightsControl.Instance.turnRightOn ();
						
						
						isMoving = true;
						transform.Find ("targetpoint").Translate (0, -cubeSize / 2, cubeSize / 2); // vidurio taska perstumiame ta puse, kuria keliausime
						pointPos = transform.Find ("targetpoint").position; // vidurio taskas 
						direction = Vector3.right; // kryptis
						
						
						cubePos += new Vector2(0, 1);
						helper--;

						Sounds.Instance.currentSnapPitch += Sounds.Instance.snapPitchChange;
						if (lastMove != "left") {
							edge = false;
						}
						lastMove = "left";
					}
				}
				
			} else {
			}
		} else {
			// At the edge no roll starts; the pulse restarts only if audio source 4 is not already
			// playing, and edge stops this from repeating every frame while the input is held.
			if(!edge)
			{
				edge = true;
				if(!Sounds.Instance.GetComponents<AudioSource>()[4].isPlaying)
					GetComponentInChildren<Animator>().Play("cube_pulse",-1,0);
				
				Sounds.Instance.playSoundQueue(4);
			}

			HighLightsControl.Instance.turnRightOff ();

		}

	}
	
	/// <summary>
	/// Mirror of goLeft for a step that raises cubePos.x by one, with the bound |x + 1 − y| &lt;
	/// edge + 1 and column CeilToInt(helper / 2). With helper 4 the column is 2, and after the step
	/// helper is 5, whose trail index 5 / 2 = 2 is the same tile.
	/// </summary>
	private void goRight()
	{

		firstTime ();
		toFinish = false;

		if((Mathf.Abs (cubePos.x + 1 - cubePos.y)<MapGenerator.Instance.edge+1))
		{
			GameObject line = MapGenerator.Instance.lines[(int)(10+cubePos.x+cubePos.y+1)].transform.GetChild(Mathf.CeilToInt(helper/2f)).gameObject;
			if(line!=null)
			{
				if(line.tag != "SmashingSpikes")
				{
					if(line.tag == "TileEmpty" && !snatch)
					{
						snatch = true;
						StartCoroutine(captureWithoutTransition());
					}

					HighLightsControl.Instance.turnLeftOn ();
					HighLightsControl.Instance.turnRightOn ();
					
					isMoving=true;
					// The pivot shifts along +x and down, and the cube rotates about −forward,
					// which rolls it toward +x.
					transform.Find("targetpoint").Translate(cubeSize/2, -cubeSize/2, 0); // vidurio taska perstumiame ta puse, kuria keliausime
					pointPos= transform.Find("targetpoint").position; // vidurio taskas 
					direction = -Vector3.forward; // kryptis

					
					cubePos += new Vector2(1, 0);
					helper++;

					Sounds.Instance.currentSnapPitch-=Sounds.Instance.snapPitchChange;

					if(lastMove != "right")
					{
						edge = false;
					}
					lastMove = "right";
				}
				else
				{
					if(line.transform.GetChild(1).localPosition.z <= 20f)
					{
						Sounds.Instance.playSound(2);
						GetComponentInChildren<Animator>().SetTrigger("gameOverSpikes");
						StartCoroutine("captureTransition");
						Refs.gameOver=true;
					}
					else
					{
						HighLightsControl.Instance.turnLeftOn ();
						HighLightsControl.Instance.turnRightOn ();
						
						isMoving=true;
						transform.Find("targetpoint").Translate(cubeSize/2, -cubeSize/2, 0); // vidurio taska perstumiame ta puse, kuria keliausime
						pointPos= transform.Find("targetpoint").position; // vidurio taskas 
						direction = -Vector3.forward; // kryptis
						
						
						cubePos += new Vector2(1, 0);
						helper++;

						Sounds.Instance.currentSnapPitch-=Sounds.Instance.snapPitchChange;

						if(lastMove != "right")
						{
							edge = false;
						}
						lastMove = "right";
					}
				}
				
			}
			else
			{
			}
		}
		else 
		{
			if(!edge)
			{
				if(!Sounds.Instance.GetComponents<AudioSource>()[4].isPlaying)
					GetComponentInChildren<Animator>().Play("cube_pulse",-1,0);
				Sounds.Instance.playSoundQueue(4);
				edge = true;
			}

			HighLightsControl.Instance.turnLeftOff ();
		}

	}


	/// <summary>
	/// Reads input and advances the roll each frame; nothing here runs while a UI element is
	/// selected or the game is paused. After a game over it handles the fall and, past the limits,
	/// the full restart.
	/// </summary>
	void Update () 
	{
		if (EventSystem.current.currentSelectedGameObject == null && !Refs.paused) 
		{
			if (Input.touchCount <= 0 && !Input.GetKeyDown ("left") && !Input.GetKey ("left") && !Input.GetKeyDown ("right") && !Input.GetKey ("right")) 
			{
				edge=false;
			}
			if(!Refs.gameOver)
			{
				if (Input.touchCount > 0) 
				{
					// Records touches as they begin and removes them when they end or are
					// cancelled, so fingerIds holds only the fingers still down.
					for(int i = 0; i <  Input.touchCount; i++)
					{
						if(Input.GetTouch(i).phase == TouchPhase.Began)
						{
							fingerIds.Add(Input.GetTouch(i).fingerId);
						}
						if(Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended)
						{
							for(int j = 0; j < fingerIds.Count; j++)
							{
								if(fingerIds[j] == Input.GetTouch(i).fingerId)
								{
									fingerIds.RemoveAt(j);
									break;
								}
							}
						}
					}
				}

				if (Input.touchCount > 0 && fingerIds.Count>0 && !isMoving) 
				{

					for(int m=0; m<Input.touchCount; m++)
					{ 
						// Only the newest finger still held decides, by which half of the screen
						// it is on, so a second finger overrides the first without lifting it.
						if(Input.GetTouch(m).fingerId == fingerIds[fingerIds.Count-1])
						{
							if(Input.GetTouch(m).position.x < (Screen.width / 2))
							{
								goLeft();
							}
							else
							{

								goRight();
							}
						}
					}

				}
				else
				{
					// Keys are polled with GetKey as well, so holding an arrow starts a new step
					// as soon as the previous roll ends.
					if(!isMoving)
					{
						if (Input.GetKeyDown("left") || Input.GetKey("left"))
						{
							goLeft();
						}
						else if(Input.GetKeyDown("right") || Input.GetKey("right"))
						{
							goRight();
						}
					}
				}
			}
			else
			{

			}
			if(isMoving)
			{
				GetComponentInChildren<Animator>().transform.localScale = new Vector3(1f,1f,1f);
				GetComponentInChildren<Animator>().enabled=false;
				
				
				HighLightsControl.disappear = true;
				
				// Rotates by cubeSpeed degrees per second; in the frame where 90 is passed the
				// turn overshoots, and the snap below corrects it.
				transform.RotateAround(pointPos, direction, cubeSpeed*Time.deltaTime); // sukame aplink tuos taskus cubeSpeed greiciu
				
				angleCounter +=cubeSpeed*Time.deltaTime;
				if(angleCounter>=90)
				{
					toFinish=false;

					GetComponentInChildren<Animator>().enabled=true;

					GetComponentInChildren<Animator>().Play("cube_pulse",-1,0);

					if(leaveTrails)
					{
						// The trail goes on the tile just reached: row 10 + x + y, column helper /
						// 2.
						GameObject line = MapGenerator.Instance.lines [(int)(10 + cubePos.x + cubePos.y)].transform.GetChild(helper/2).gameObject;
						if (PlayerPrefs.GetInt ("selectedChar") == 0) {
							if (line.GetComponent<MeshRenderer> () != null) {
								line.transform.GetChild(0).GetComponent<MeshRenderer> ().material.mainTexture = standardCubeTrails [MapGenerator.Instance.standardTexture];
							}
						} else {
							if (line.GetComponent<MeshRenderer> () != null) {
								line.transform.GetChild(0).GetComponent<MeshRenderer> ().material.mainTexture=individualCubeTrails [PlayerPrefs.GetInt ("selectedChar")] ;
							}
						}
					}

					if(!Refs.gameOver)
					{
						Sounds.Instance.playSoundSnap(0); // jei kazkas nepavyko - nieko negrojam

						Refs.score+=1; 

						// Each step raises the two odds by 0.008 and 0.02 until they reach 15 and
						// 40. Starting from zero that takes 1875 and 2000 steps.
						if(MapGenerator.Instance.advancedPossibility < 15f)
						{
							MapGenerator.Instance.advancedPossibility+=0.008f;
						}
						if(MapGenerator.Instance.emptyPosibility < 40f)
						{
							MapGenerator.Instance.emptyPosibility+=0.02f;
						}
						updateScore(Refs.score);
					}

					transform.localScale = new Vector3(1f,1f,1f); // atstatome mastelius

					// These checks look one step ahead. If the next right step would be out of
					// bounds the turnLeftOff highlight goes out, and the next left step likewise
					// turns off turnRightOff, as in the refused branches of goRight and goLeft.
					if(Mathf.Abs(cubePos.x + 1 - cubePos.y )>= MapGenerator.Instance.edge+1)
					{
						HighLightsControl.Instance.turnLeftOff();

					}
					if(Mathf.Abs(cubePos.x - (cubePos.y + 1f))>= MapGenerator.Instance.edge+1)
					{
						HighLightsControl.Instance.turnRightOff ();
					}

					isMoving=false; // nebejudam
					angleCounter=0; // nuliuokim kampu
					transform.Find("targetpoint").position = transform.position; // sulygiuojam taskus
					pos = transform.position; // issaugojam pozicija
					pos.y=startY;
					
					// Unless falling, the cube is placed exactly on its cell at 10 world units per
					// grid step, which removes any drift from the rotation.
					if(fall == false)
						transform.position = new Vector3(cubePos.x*10, startY, cubePos.y*10); // sulyginam pozicija

					
					Vector3 temp = transform.eulerAngles;
					// Rounds each angle to a multiple of 90 in the range [k·90 − 20, k·90 + 70);
					// for example 89.7 becomes floor(109.7 / 90) · 90 = 90, and 358 becomes 360.
					temp.x = Mathf.Floor((temp.x + 20) / 90) * 90;
					temp.y = Mathf.Floor((temp.y + 20) / 90) * 90;
					temp.z = Mathf.Floor((temp.z + 20) / 90) * 90;
					transform.eulerAngles = temp;
					// The child holder is reset to no rotation and the snapped angles go on the
					// mesh instead, so the next roll starts from a clean frame.
					transform.GetChild(1).rotation = Quaternion.identity;
					transform.GetChild(1).GetChild(0).GetChild(0).localEulerAngles = temp; // sulyginam rotacija
					

					MapGenerator.Instance.AddLine(cubePos);

					HighLightsControl.Instance.transform.position = transform.position;


				}
			}
			else
			{

				HighLightsControl.disappear = false;
			}

		}	
		// Repeats the finishing roll when toFinish is set, the run is still going and the game is
		// not paused. Unlike the block above, it does not check the selected UI element.
		if(toFinish && !Refs.gameOver && !Refs.paused)
		{
			if(isMoving)
			{
				GetComponentInChildren<Animator>().transform.localScale = new Vector3(1f,1f,1f);
				GetComponentInChildren<Animator>().enabled=false;
				
				
				HighLightsControl.disappear = true;
				
				transform.RotateAround(pointPos, direction, cubeSpeed*Time.deltaTime); // sukame aplink tuos taskus cubeSpeed greiciu
				
				angleCounter +=cubeSpeed*Time.deltaTime;
				if(angleCounter>=90)
				{
					toFinish=false;
					GetComponentInChildren<Animator>().enabled=true;
					GetComponentInChildren<Animator>().Play("cube_pulse",-1,0);
					if(leaveTrails)
					{
						GameObject line = MapGenerator.Instance.lines [(int)(10 + cubePos.x + cubePos.y)].transform.GetChild(helper/2).gameObject;
						if (PlayerPrefs.GetInt ("selectedChar") == 0) {
							if (line.GetComponent<MeshRenderer> () != null) {
								line.transform.GetChild(0).GetComponent<MeshRenderer> ().material.mainTexture = standardCubeTrails [MapGenerator.Instance.standardTexture];
							}
						} else {
							if (line.GetComponent<MeshRenderer> () != null) {
								line.transform.GetChild(0).GetComponent<MeshRenderer> ().material.mainTexture=individualCubeTrails [PlayerPrefs.GetInt ("selectedChar")] ;
							}
						}
					}
					
					if(!Refs.gameOver)
					{
						Sounds.Instance.playSoundSnap(0); // jei kazkas nepavyko - nieko negrojam
						
						Refs.score+=1; 
						
						if(MapGenerator.Instance.advancedPossibility < 15f)
						{
							MapGenerator.Instance.advancedPossibility+=0.008f;
						}
						if(MapGenerator.Instance.emptyPosibility < 40f)
						{
							MapGenerator.Instance.emptyPosibility+=0.02f;
						}
						updateScore(Refs.score);
					}
					
					transform.localScale = new Vector3(1f,1f,1f); // atstatome mastelius
					
					if(Mathf.Abs(cubePos.x + 1 - cubePos.y )>= MapGenerator.Instance.edge+1)
					{
						HighLightsControl.Instance.turnLeftOff();
						
					}
					if(Mathf.Abs(cubePos.x - (cubePos.y + 1f))>= MapGenerator.Instance.edge+1)
					{
						HighLightsControl.Instance.turnRightOff ();
					}
					
					isMoving=false; // nebejudam
					angleCounter=0; // nuliuokim kampu
					transform.Find("targetpoint").position = transform.position; // sulygiuojam taskus
					pos = transform.position; // issaugojam pozicija
					pos.y=startY;
					
					if(fall == false)
						transform.position = new Vector3(cubePos.x*10, startY, cubePos.y*10); // sulyginam pozicija
					
					
					Vector3 temp = transform.eulerAngles;
					temp.x = Mathf.Floor((temp.x + 20) / 90) * 90;
					temp.y = Mathf.Floor((temp.y + 20) / 90) * 90;
					temp.z = Mathf.Floor((temp.z + 20) / 90) * 90;
					transform.eulerAngles = temp;
					transform.GetChild(1).rotation = Quaternion.identity;
					transform.GetChild(1).GetChild(0).GetChild(0).localEulerAngles = temp; // sulyginam rotacija
					
					
					MapGenerator.Instance.AddLine(cubePos);
					
					HighLightsControl.Instance.transform.position = transform.position;
					
					
				}
			}
			else
			{
				
				HighLightsControl.disappear = false;
			}
			
		}
		
		
		// Per-frame multiplication means the speed grows each frame; with accelerator 1.05, after
		// 10 frames the speed is about 1.63 times its start value.
		if(Refs.gameOver && fall)
		{
			fallSpeed*=accelerator;
			transform.position -= new Vector3(0, fallSpeed*Time.deltaTime, 0);
		}	



		if(Refs.gameOver)
		{
			// The run is reset once the cube has dropped below −80 or a death animation has shrunk
			// it to zero scale.
			if(transform.position.y < -80 || transform.localScale.x <= 0)
			{
				Refs.Instance.disableButtons(Refs.Instance.UIPauseButton);
				Refs.Instance.UIPauseButton.SetActive(false);
				MapGenerator.Instance.Restart();
				Camera.main.transform.GetComponent<CameraFollow>().restart();
				RestartGameOver();
			}
		}

	}

	private void updateScore(int score)
	{
		Refs.Instance.UIInGameScore.transform.GetChild (0).GetComponent<ScoreUpdate> ().updateScore (score);

	}

	/// <summary>
	/// Handles contact only while a run is going and not paused. Gems are added to the stored
	/// count, an empty tile starts the fall, and the two spike types end the run when the hit test
	/// passes; each death is logged with the score and cause.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{

		if(!Refs.gameOver && !Refs.paused)
		{
			if(other.gameObject.tag == "Gem")
			{
				Destroy(other.transform.parent.gameObject);
				PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 1);
				PlayerPrefs.Save();
				GemsUpdate.Instance.updateGems();
				Sounds.Instance.playSoundPitched(6);
				

			}
			if(other.gameObject.tag=="TileEmpty")
			{
				

				fall=true;
				Refs.gameOver=true;
				Sounds.Instance.playSound(1);

				Dictionary<string, string> events = new Dictionary<string, string>();
				events.Add("Score", "" + Refs.score);
				events.Add("Type", "Empty");
				FlurryAnalytics.logEvent("GameOver", events);
			}
			else if(other.gameObject.name == "smashing_spikes_b")
			{
				// Because && binds tighter than ||, this is false only when the target point is
				// not below the spike parent on x or z, is above it on at least one of them, and
				// angleCounter has reached dieAngle.
				if(angleCounter < dieAngle && (transform.Find("targetpoint").position.x>other.transform.parent.transform.position.x || transform.Find("targetpoint").position.z>other.transform.parent.transform.position.z)
				   ||(transform.Find("targetpoint").position.x<other.transform.parent.transform.position.x || transform.Find("targetpoint").position.z<other.transform.parent.transform.position.z) || (transform.Find("targetpoint").position.x==other.transform.parent.transform.position.x && transform.Find("targetpoint").position.z==other.transform.parent.transform.position.z)){

					StartCoroutine("captureTransition");
					
					Sounds.Instance.playSound(3);
					
					Refs.gameOver=true;
					
					GetComponentInChildren<Animator>().SetTrigger("gameOverSmash");

					Dictionary<string, string> events = new Dictionary<string, string>();
					events.Add("Score", "" + Refs.score);
					events.Add("Type", "Smashing Spike");
					FlurryAnalytics.logEvent("GameOver", events);
				}
				

			}
			else if(other.gameObject.name == "moving_spikes_b")
			{
				if(angleCounter < dieAngle && (transform.Find("targetpoint").position.x>other.transform.parent.transform.position.x || transform.Find("targetpoint").position.z>other.transform.parent.transform.position.z)
				   ||(transform.Find("targetpoint").position.x<other.transform.parent.transform.position.x || transform.Find("targetpoint").position.z<other.transform.parent.transform.position.z) || (transform.Find("targetpoint").position.x==other.transform.parent.transform.position.x && transform.Find("targetpoint").position.z==other.transform.parent.transform.position.z))
				{
					StartCoroutine("captureTransition");
					
					Sounds.Instance.playSound(2);

					GetComponentInChildren<Animator>().SetTrigger("gameOverSpikes");

					Refs.gameOver=true;
					
					Dictionary<string, string> events = new Dictionary<string, string>();
					events.Add("Score", "" + Refs.score);
					events.Add("Type", "Moving Spike");
					FlurryAnalytics.logEvent("GameOver", events);
				}
				
			}
		}

	}

	/// <summary>
	/// Started by name, with a half-second wait so that the death animation shows in the
	/// screenshot.
	/// </summary>
	public IEnumerator captureTransition()
	{

		yield return new WaitForSeconds(0.5f);
		StartCoroutine(captureWithoutTransition ());
	}
	/// <summary>
	/// Hides both highlights and puts the small camera at one of three offsets, depending on which
	/// step is still in bounds. It renders both capture cameras once, waits for the end of the
	/// frame and switches them off again.
	/// </summary>
	public IEnumerator captureWithoutTransition()
	{

		HighLightsControl.Instance.transform.GetChild (0).gameObject.SetActive (false);
		HighLightsControl.Instance.transform.GetChild (1).gameObject.SetActive (false);
		if ((Mathf.Abs (cubePos.x + 1 - cubePos.y) < MapGenerator.Instance.edge+1)) {
			Refs.Instance.cameraSmall.transform.position = new Vector3 (transform.position.x-43.3f, 100f, transform.position.z-43.3f);
		} else if ((Mathf.Abs (cubePos.x - (cubePos.y + 1f)) < MapGenerator.Instance.edge+1)) {
			Refs.Instance.cameraSmall.transform.position = new Vector3 (transform.position.x-39.3f, 100f, transform.position.z-39.3f);
		} else {
			Refs.Instance.cameraSmall.transform.position = new Vector3 (transform.position.x-41.3f, 100f, transform.position.z-41.3f);
		}

		Refs.Instance.cameraSmall.GetComponent<Camera> ().enabled = true;
		Refs.Instance.cameraSmall.GetComponent<Camera> ().Render ();

		Refs.Instance.cameraBig.transform.position = new Vector3 (Camera.main.transform.position.x - 33.7f + 10f, 98f, Camera.main.transform.position.z - 33.7f + 10f);
		Refs.Instance.cameraBig.GetComponent<Camera> ().enabled = true;
		Refs.Instance.cameraBig.GetComponent<Camera> ().Render ();

		yield return new WaitForEndOfFrame();

		
		Refs.Instance.cameraSmall.GetComponent<Camera>().enabled=false;

		Refs.Instance.cameraBig.GetComponent<Camera>().enabled=false;

		
	}
	/// <summary>
	/// Reads the first 600 by 600 pixels of the big capture camera's render texture, then draws the
	/// logo, the overlay for the current language and the score onto it. It encodes the result as
	/// PNG into bytes1 and writes it to the app's persistent data folder.
	/// </summary>
	public void makeBigScreen(){


		bigTex = new Texture2D(600, 600, TextureFormat.ARGB32, false);


		RenderTexture.active = Refs.Instance.cameraBig.GetComponent<Camera> ().targetTexture;
		bigTex.ReadPixels(new Rect(0, 0, 600, 600), 0, 0);

		for(int y=0; y<logo_share.height; y++)
		{
			for(int x=0; x<logo_share.width; x++)
			{
				// Each source pixel is scaled by its own alpha and added to the destination pixel
				// scaled by one minus the scaled alpha component.
				Color alpha = (logo_share.GetPixel(x, y) * logo_share.GetPixel(x, y).a);
				Color background = (bigTex.GetPixel(x + 202, y + 483) * (1-alpha.a));
				bigTex.SetPixel(x + 202, y + 483, background + alpha);
			}
		}

		for(int y=0; y<score_shares[Localizations.lang].height; y++)
		{
			for(int x=0; x<score_shares[Localizations.lang].width; x++)
			{
				Color alpha = (score_shares[Localizations.lang].GetPixel(x, y) * score_shares[Localizations.lang].GetPixel(x, y).a);
				Color background = (bigTex.GetPixel(x, y) * (1-alpha.a));
				bigTex.SetPixel(x , y, background + alpha);
			}
		}

		string stringScore = Refs.score.ToString ();
		// Each digit is 54 pixels wide, so the score is centred on x = 300; for 123 the start is
		// 300 − 3 · 54 / 2 = 219.
		int digitX = 300 - stringScore.Length * 54 / 2;
		
		for(int i = 0; i < stringScore.Length; i++)
		{
			// Digits are laid side by side in the numbers sheet, so digit d takes columns d · 54
			// to d · 54 + 53; a 2 reads columns 108 to 161.
			int cut = int.Parse(stringScore[i].ToString())*54;
			int cut2 = cut + 54;
			for(int y=0; y<numbers.height; y++)
			{
				for(int x=cut; x<cut2; x++)
				{
					Color alpha = (numbers.GetPixel(x, y) * numbers.GetPixel(x, y).a);
					Color background = (bigTex.GetPixel(digitX + x - cut, y + 32) * (1-alpha.a));
					bigTex.SetPixel(digitX + (x - cut), y + 32, background + alpha);
				}
			}
			
			digitX=digitX+54;
		}


			
		// SetPixel only changes the CPU copy of the pixels; Apply uploads them before encoding.
		bigTex.Apply ();
		bytes1 = bigTex.EncodeToPNG ();

		File.WriteAllBytes (Application.persistentDataPath + "/AdventureCube.png", bytes1);

	}
}
