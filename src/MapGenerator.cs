/*
 * Builds a diagonal strip of floor tiles and side walls, then drops it row by row behind the
 * player. Restart clears the old objects, picks one random texture and calls setupMap, which lays
 * 24 fixed starting lines. AddLine extends the strip one randomised line at a time, choosing tiles
 * through calculateObject, AddSmash and AddGem. Each line adds one group to lines and one to
 * walls, so both lists share the row index that Update walks with currentRow. Update drops the row
 * at currentRow every fallTime seconds, or at once when the cube gets close, and ends the run when
 * that row matches a row computed from the cube's position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MapGenerator : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance; Update does nothing while it is true, and Restart
	/// sets it back to true.
	/// </summary>
	public static bool firstTime = true;
	public List<GameObject> tiles;
	public int noAdvancedTiles;
	public GameObject wall; 
	public GameObject wall2;
	public GameObject gem;
	public int rows;
	public int columns;
	/// <summary>
	/// Chance out of 100 that calculateObject skips the plain or empty roll and goes to the
	/// tiles[2] or tiles[3] pick; Restart sets it to 7, so Random.Range(0, 100) + 7 &lt; 100 passes
	/// for rolls 0 to 92, which is 93 of the 100 values.
	/// </summary>
	public float advancedPossibility;
	/// <summary>
	/// Chance out of 100 that the normal branch of calculateObject leaves the plain tile; Restart
	/// sets it to 20, so rolls 20 to 99 keep the plain tile.
	/// </summary>
	public float emptyPosibility;
	public int wallThickness;
	/// <summary>
	/// How many rows ahead of the falling row the cube may get before Update drops the row without
	/// waiting for fallTime.
	/// </summary>
	public int edge;
	public int avoidSmashingSpike;
	/// <summary>
	/// Index into CubeControl.Instance.standardTextures, drawn in Restart and applied to every wall
	/// and tile created after that.
	/// </summary>
	public int standardTexture;
	/// <summary>
	/// Bounds on how many tiles must be placed between gem attempts; integer Random.Range never
	/// returns gemRangeMax itself.
	/// </summary>
	public int gemRangeMin;
	public int gemRangeMax;
	private int currentGemRange;
	public float fallTime = 3;
	/// <summary>
	/// Chance out of 100 that an eligible tile gets a gem; AddGem compares it with an inclusive
	/// float roll.
	/// </summary>
	public float gemsPossibility;
	private Vector2 lastGemPos;
	/// <summary>
	/// Grid position, in cube units, from which the next pair of walls is placed; the second wall
	/// of the pair swaps x and z.
	/// </summary>
	private Vector2 wallOnePos;
	public List<Vector2> lastGemPosList;
	public List<Vector2> lastSmashingPosList;
	/// <summary>
	/// Grid position of the first tile of the next line; tiles in a line step by (+1, -1), so every
	/// tile in one line has the same x + z.
	/// </summary>
	private Vector2 mark;
	/// <summary>
	/// One parent object per line holding its tiles, indexed by row; walls holds the matching wall
	/// group at the same index.
	/// </summary>
	public List<GameObject> lines;
	public List<GameObject> walls;
	private float timer;
	/// <summary>
	/// Line index at which AddSmash last succeeded.
	/// </summary>
	private int lastLine;
	/// <summary>
	/// Alternates 0 and 1 to move mark by (1, 0) and then (0, 1), so mark gains (1, 1) every two
	/// lines.
	/// </summary>
	private int step;
	/// <summary>
	/// Index into lines and walls of the next row to fall.
	/// </summary>
	private int currentRow;
	/// <summary>
	/// Tiles placed since the last gem was spawned; compared with currentGemRange.
	/// </summary>
	private int gemCounter;
	private int numRows;
	public static MapGenerator Instance { get; private set; }

	/// <summary>
	/// Instance is set before Restart runs, and Restart reads CubeControl.Instance, so that
	/// singleton must already be set when this Awake runs.
	/// </summary>
	void Awake ()
	{
		Application.targetFrameRate = 60;
		Instance = this;
		Restart ();
	}
	
	/// <summary>
	/// Destroys every line and wall object from the last run, replaces the lists, and resets the
	/// chances, gem spacing, timer and row counters. It then rebuilds the first lines with setupMap
	/// and enables this component again, because Update disables it at game over.
	/// </summary>
	public void Restart ()
	{
		lastLine = 0;
		advancedPossibility = 7;
		emptyPosibility = 20;
		currentGemRange = Random.Range (gemRangeMin, gemRangeMax);
		gemCounter = 0;
		wallOnePos = new Vector2 (-8, -2);

		mark = new Vector2 (-7, -3);

		for (int i = 0; i < walls.Count; i++) {
			Destroy (walls [i]);
		}

		for (int i = 0; i < lines.Count; i++) {
			Destroy (lines [i]);
		}

		lines = new List<GameObject> ();
		lines.Clear ();

		for (int i = 0; i < walls.Count; i++) {
			Destroy (walls [i]);
		}

		walls = new List<GameObject> ();
		walls.Clear ();

		lastGemPosList = new List<Vector2> ();
		lastGemPosList.Clear ();

		// Integer Random.Range excludes the upper bound, so this is a valid index whenever the
		// texture list is not empty.
		standardTexture = Random.Range (0, CubeControl.Instance.standardTextures.Count);

		timer = 0;
		currentRow = 0;

		firstTime = true;

		numRows = rows / 2;

		setupMap ();

		this.GetComponent<MapGenerator> ().enabled = true;
	}



	/// <summary>
	/// Rolls gemsPossibility and, on success, spawns a gem at pos under parentObj so it falls with
	/// that group, then resets gemCounter and draws a new spacing. On failure gemCounter keeps
	/// growing, so the next eligible tile rolls again.
	/// </summary>
	private void AddGem (GameObject parentObj, Vector3 pos, int x, int z)
	{												
		if (Random.Range (0f, 100f) <= gemsPossibility) {						
					GameObject gemObj1 = Instantiate (gem, pos, Quaternion.identity) as GameObject;
					gemCounter = 0;
					currentGemRange = Random.Range (gemRangeMin, gemRangeMax);
					gemObj1.transform.parent = parentObj.transform;

		}
	}

	private bool AddSmash (int line)
	{

		if (line - 3 > lastLine) {
			lastLine = line;
			return  true;
		}

		return false;
	}

	private void setupMap ()
	{
		step = 0;
		wallOnePos = new Vector2 (-8, -2);
		for (int i = 1; i < 25; i ++) {
			GameObject parentObj = new GameObject ();
			GameObject parentObj1 = new GameObject ();
			if (i % 2 == 0) {
				// Assigning mainTexture through sharedMaterial changes the material for every
				// renderer that uses it, not only this instance.
				GameObject wallObj = Instantiate (wall, new Vector3 (wallOnePos.x * CubeControl.Instance.cubeSize - CubeControl.Instance.cubeSize / 2, 0, (wallOnePos.y - 1) * CubeControl.Instance.cubeSize + CubeControl.Instance.cubeSize / 2), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
				foreach (MeshRenderer meshRenderer in wallObj.GetComponentsInChildren<MeshRenderer>()) {				
					meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
				}

				wallObj.transform.parent = parentObj1.transform;
				wallObj = Instantiate (wall, new Vector3 ((wallOnePos.y - 1) * CubeControl.Instance.cubeSize + CubeControl.Instance.cubeSize / 2, 0, wallOnePos.x * CubeControl.Instance.cubeSize - CubeControl.Instance.cubeSize / 2), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
				foreach (MeshRenderer meshRenderer in wallObj.GetComponentsInChildren<MeshRenderer>()) {				
					meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
				}
				wallObj.transform.parent = parentObj1.transform;
				// Each iteration adds one wall group and one line group, which keeps walls and
				// lines index-aligned for Update.
				walls.Add (parentObj1);

			} else {
				GameObject wall2Obj = Instantiate(wall2, new Vector3(wallOnePos.x * CubeControl.Instance.cubeSize, 0, wallOnePos.y * CubeControl.Instance.cubeSize), Quaternion.Euler(new Vector3(270, 180, 0))) as GameObject;
				foreach (MeshRenderer meshRenderer in wall2Obj.GetComponentsInChildren<MeshRenderer>()) {				
					meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
				}
				wall2Obj.transform.parent = parentObj1.transform;

				wall2Obj = Instantiate(wall2, new Vector3((wallOnePos.y) * CubeControl.Instance.cubeSize, 0, wallOnePos.x * CubeControl.Instance.cubeSize), Quaternion.Euler(new Vector3(270, 180, 0))) as GameObject;
				foreach (MeshRenderer meshRenderer in wall2Obj.GetComponentsInChildren<MeshRenderer>()) {				
					meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
				}
				wall2Obj.transform.parent = parentObj1.transform;
				walls.Add (parentObj1);
				// Walls move diagonally only after odd lines, so they advance one cell per two
				// lines, the same rate as mark.
				wallOnePos += new Vector2(1, 1);
			}
			for (int j = 0; j < 5; j++) {
				if (i % 2 != 0) {
					GameObject tileObj = Instantiate (tiles [0], new Vector3 ((mark.x + j) * CubeControl.Instance.cubeSize, 0, (mark.y - j) * CubeControl.Instance.cubeSize), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
					foreach (MeshRenderer meshRenderer in tileObj.GetComponentsInChildren<MeshRenderer>()) {				
						meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
					}

					tileObj.transform.parent = parentObj.transform;
				} else  if (j < 4) {
					GameObject tile2Obj = Instantiate (tiles [1], new Vector3 ((mark.x + j) * CubeControl.Instance.cubeSize, 0, (mark.y - j) * CubeControl.Instance.cubeSize), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
					foreach (MeshRenderer meshRenderer in tile2Obj.GetComponentsInChildren<MeshRenderer>()) {				
						meshRenderer.sharedMaterial.mainTexture =CubeControl.Instance.standardTextures [standardTexture];
					}
					tile2Obj.transform.parent = parentObj.transform;
				} 
			}
			lines.Add (parentObj);
			if (step == 0) {
				mark += new Vector2 (1, 0);
			} else {
				mark += new Vector2 (0, 1);
			}

			step++;
			if (step >= 2) {
				step = 0;
			}
		}

		// These extra walls at the start of the strip are parented to walls[0], so they fall with
		// the first row.
		GameObject wallObj1 = Instantiate (wall, new Vector3 (-8 * CubeControl.Instance.cubeSize - CubeControl.Instance.cubeSize / 2, 0, -3 * CubeControl.Instance.cubeSize + CubeControl.Instance.cubeSize / 2), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
		foreach (MeshRenderer meshRenderer in wallObj1.GetComponentsInChildren<MeshRenderer>()) {				
			meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
		}

		wallObj1.transform.parent = walls [0].transform;
		wallObj1 = Instantiate (wall, new Vector3 (-3 * CubeControl.Instance.cubeSize + CubeControl.Instance.cubeSize / 2, 0, -8 * CubeControl.Instance.cubeSize - CubeControl.Instance.cubeSize / 2), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
		foreach (MeshRenderer meshRenderer in wallObj1.GetComponentsInChildren<MeshRenderer>()) {				
			meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
		}

		wallObj1.transform.parent = walls [0].transform;

		// After 12 odd lines wallOnePos has gone from (-8, -2) to (4, 10); this step leaves it at
		// (4, 11) for the first AddLineWalls call.
		wallOnePos +=new Vector2(0, 1);

		wallObj1 = Instantiate (wall2, new Vector3 (-9 * CubeControl.Instance.cubeSize  , 0, -3 * CubeControl.Instance.cubeSize), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
		foreach (MeshRenderer meshRenderer in wallObj1.GetComponentsInChildren<MeshRenderer>()) {				
			meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
		}

		wallObj1.transform.parent = walls [0].transform;

		wallObj1 = Instantiate (wall2, new Vector3 (-3 * CubeControl.Instance.cubeSize , 0, -9 * CubeControl.Instance.cubeSize ), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
		foreach (MeshRenderer meshRenderer in wallObj1.GetComponentsInChildren<MeshRenderer>()) {				
			meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
		}

		wallObj1.transform.parent = walls [0].transform;
	}

	/// <summary>
	/// Appends one randomised line and its walls at the far end of the strip.
	/// </summary>
	public void AddLine (Vector2 cubePos)
	{
		AddLineWalls (cubePos);
	}

	/// <summary>
	/// Chooses the prefab for tile z of the line being built; tile selects tiles[0] or tiles[1] for
	/// the plain case. AddLineWalls adds the line to lines before placing any tile, so
	/// lines[lines.Count - 1] is the current line, and its child z - 1 is the tile placed just
	/// before this one.
	/// </summary>
	private GameObject calculateObject(bool tile, int z){
		GameObject ob;

			// Example with the Restart values: a first roll of 95 goes straight to the AddSmash
			// branch. A first roll of 40 followed by a second roll of 50 keeps the plain tile,
			// while a second roll of 10 leads to the neighbour check.
			if (Random.Range(0, 100) + advancedPossibility < 100) {
					if (Random.Range (0, 100) >= emptyPosibility) {
						if (tile) {
							ob = tiles [0];
						} else {
							ob = tiles [1];
						}
					} else {
						// The first tile of a line has no earlier neighbour, so it takes tiles[4]
						// whenever this branch is reached.
						if (z == 0) {
							ob = tiles [4];
						}
						else{
							GameObject parent1 = lines [lines.Count - 1].transform.GetChild (z - 1).gameObject;
							// In this branch, tiles[2] or tiles[3] are chosen only when the
							// previous tile in the line is tagged TileEmpty.
							if(parent1.tag != "TileEmpty"){
								ob = tiles [4];
							}
							else{
								if(AddSmash(lines.Count - 1)){
									// Integer Random.Range excludes 4, so this picks tiles[2] or
									// tiles[3].
									ob = tiles [Random.Range (2, 4)];
								}
								else{
									ob = tiles[2];
								}
							}
						}
					}
						

			} else if(AddSmash(lines.Count - 1)){
				ob = tiles[Random.Range(2,4)];
				
			}
			else{
				ob = tiles[2];
			}
			

		
		return ob;
	}

	/// <summary>
	/// Builds the next line at mark and its wall pair at wallOnePos, then advances both so the next
	/// call continues the diagonal. The line parent joins lines before any tile is made, so
	/// calculateObject can inspect earlier tiles of this same line.
	/// </summary>
	private void AddLineWalls (Vector2 cubePos)
	{
		GameObject parentObj = new GameObject ();
		lines.Add (parentObj);
		GameObject parentObj1 = new GameObject ();

		// This parity matches setupMap: after the 24 starting lines, the first call sees a count
		// of 25, which is odd, and places wall2 as setupMap would for i = 25.
		if (lines.Count % 2 == 0) {
			GameObject wallObj = Instantiate (wall, new Vector3 (wallOnePos.x * CubeControl.Instance.cubeSize - CubeControl.Instance.cubeSize / 2, 0, (wallOnePos.y - 1) * CubeControl.Instance.cubeSize + CubeControl.Instance.cubeSize / 2), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
			foreach (MeshRenderer meshRenderer in wallObj.GetComponentsInChildren<MeshRenderer>()) {				
				meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
			}

			wallObj.transform.parent = parentObj1.transform;
			wallObj = Instantiate (wall, new Vector3 ((wallOnePos.y - 1) * CubeControl.Instance.cubeSize + CubeControl.Instance.cubeSize / 2, 0, wallOnePos.x * CubeControl.Instance.cubeSize - CubeControl.Instance.cubeSize / 2), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
			foreach (MeshRenderer meshRenderer in wallObj.GetComponentsInChildren<MeshRenderer>()) {				
				meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
			}

			wallObj.transform.parent = parentObj1.transform;
			walls.Add (parentObj1);
			// Together with the (1, 0) step in the other branch, wallOnePos gains (1, 1) over
			// every two lines, the same rate as mark.
			wallOnePos += new Vector2 (0, 1);


		} else {
			GameObject wall2Obj = Instantiate(wall2, new Vector3(wallOnePos.x * CubeControl.Instance.cubeSize, 0, (wallOnePos.y - 1) * CubeControl.Instance.cubeSize), Quaternion.Euler(new Vector3(270, 180, 0))) as GameObject;
			foreach (MeshRenderer meshRenderer in wall2Obj.GetComponentsInChildren<MeshRenderer>()) {				
				meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
			}

			wall2Obj.transform.parent = parentObj1.transform;
			wall2Obj = Instantiate(wall2, new Vector3((wallOnePos.y - 1) * CubeControl.Instance.cubeSize, 0, wallOnePos.x * CubeControl.Instance.cubeSize), Quaternion.Euler(new Vector3(270, 180, 0))) as GameObject;
			foreach (MeshRenderer meshRenderer in wall2Obj.GetComponentsInChildren<MeshRenderer>()) {				
				meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
			}

			wall2Obj.transform.parent = parentObj1.transform;
			walls.Add (parentObj1);
			wallOnePos += new Vector2(1, 0);
		}

		for (int j = 0; j < 5; j++) {
			// Lines whose x + z is even get five tiles and odd ones get four. C# float % keeps the
			// sign of the dividend, so negative sums give -1 or -0 and the != 0 test still holds:
			// x + z = -10 gives -9 % 2 = -1, so the line gets five tiles.
			if( (mark.y + mark.x + 1) % 2 != 0){
				GameObject ob = calculateObject(true, j);
					GameObject tileObj = Instantiate (ob, new Vector3 ((mark.x + j) * CubeControl.Instance.cubeSize, 0, (mark.y - j) * CubeControl.Instance.cubeSize), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
					foreach (MeshRenderer meshRenderer in tileObj.GetComponentsInChildren<MeshRenderer>()) {				
						meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
					}

					tileObj.transform.parent = parentObj.transform;

					// Every placed tile counts toward the gem spacing, but only tiles not tagged
					// TileEmpty, SmashingSpikes or MovingSpikes can receive a gem.
					gemCounter++;
					if(ob.tag != "TileEmpty"){
						if(ob.tag != "SmashingSpikes" && ob.tag != "MovingSpikes"){
							if(gemCounter >= currentGemRange){
								// The gem is parented to the line's wall group, so it falls with
								// walls[row] and not with the tile.
								AddGem (parentObj1, new Vector3 ((mark.x + j) * CubeControl.Instance.cubeSize, 0, (mark.y - j) * CubeControl.Instance.cubeSize), ((int)mark.x + j), ((int)mark.y - j));
							}
						}
					}
		
				} else  if (j < 4) {
					GameObject ob = calculateObject(false, j);
					GameObject tileObj = Instantiate (ob, new Vector3 ((mark.x + j) * CubeControl.Instance.cubeSize, 0, (mark.y - j) * CubeControl.Instance.cubeSize), Quaternion.Euler (new Vector3 (270, 180, 0))) as GameObject;
					foreach (MeshRenderer meshRenderer in tileObj.GetComponentsInChildren<MeshRenderer>()) {				
						meshRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [standardTexture];
					}

					tileObj.transform.parent = parentObj.transform;
					gemCounter++;

					if(ob.tag != "TileEmpty"){
						if(ob.tag != "SmashingSpikes" && ob.tag != "MovingSpikes"){
							if(gemCounter >= currentGemRange){
								AddGem (parentObj1, new Vector3 ((mark.x + j) * CubeControl.Instance.cubeSize, 0, (mark.y - j) * CubeControl.Instance.cubeSize), ((int)mark.x + j), ((int)mark.y - j));
							}
						}
					}
				} 
		}



		if (step == 0) {
			mark += new Vector2 (1, 0);
		} else {
			mark += new Vector2 (0, 1);
		}
		step++;
		if (step >= 2) {
			step = 0;
		}
		// Set to rows / 2 in Restart and raised by one for each added line.
		numRows++;
	}

	/// <summary>
	/// Scans the scene for WallType components and destroys those whose object is named "w"
	/// followed by cubePos.y - 3; for example, cubePos.y 10 matches "w7".
	/// </summary>
	public void RemoveWall(Vector2 cubePos)
	{
		var objects = FindObjectsOfType(typeof(WallType)) as WallType[];
		foreach (var obj in objects) {
			if(obj.gameObject.name == "w" + (cubePos.y - 3)){
				Destroy(obj.gameObject);
			}	
		}
	}

	/// <summary>
	/// Drops one row per fallTime seconds while a run is active and not paused.
	/// </summary>
	void Update ()
	{
		if (!Refs.gameOver && !firstTime && !Refs.paused) {
			// The cube's x + z in cube units is its diagonal row. Once it passes currentRow -
			// (edge - 1), the timer is pushed past fallTime so the row falls this frame; with edge
			// 3 and currentRow 10, a cube at 8.5 forces a drop.
			if (CubeControl.Instance.transform.position.z / CubeControl.Instance.cubeSize + 
				CubeControl.Instance.transform.position.x / CubeControl.Instance.cubeSize > currentRow - (edge - 1)) {
				timer = fallTime + 0.1f;
			}
						timer += Time.deltaTime;

						if (timer > fallTime) {
								// Enabling TileFall on each tile and wall of the row starts it
								// falling; because lines and walls share the index, both halves of
								// the row go together.
								for (int i =0; i< lines[currentRow].transform.childCount; i++)
								{
									GameObject obj = lines[currentRow].transform.GetChild(i).gameObject;
									if(obj.tag == "SmashingSpikes")
									{
										// The second child of a SmashingSpikes tile is detached
										// after its SmashingFall is enabled, so it no longer
										// follows the tile's transform.
										obj.transform.GetChild(1).GetComponent<SmashingFall>().enabled = true;
										obj.transform.GetChild(1).transform.parent = null;
									}
									obj.GetComponent<TileFall> ().enabled = true;
								}

								for(int i =0; i< walls[currentRow].transform.childCount; i++)
								{
									GameObject obj = walls[currentRow].transform.GetChild(i).gameObject;
								
									obj.GetComponent<TileFall> ().enabled = true;
								}

								// The run ends when the falling row equals 11 plus the floors of
								// the cube's x / 10 and z / 10; a cube at x 20, z 35 gives 11 + 2
								// + 3 = 16.
								if(currentRow == 11 + Mathf.FloorToInt(CubeControl.Instance.transform.position.z/10f) 
									+ Mathf.FloorToInt(CubeControl.Instance.transform.position.x/10f))
								{
									Refs.gameOver = true;
									// The delay coroutine sets CubeControl.fall 0.1 seconds later.
									StartCoroutine(delay());
									Sounds.Instance.playSound(1);
									
									// Disabling the component stops Update until Restart enables
									// it again.
									this.GetComponent<MapGenerator>().enabled = false;
									
									var dict = new Dictionary<string, string>();
									dict.Add("Score", "" + Refs.score);
									dict.Add("Type", "Wave");
									Prime31.FlurryAnalytics.logEvent("GameOver", dict, false);
									
									CubeControl.Instance.StartCoroutine("captureWithoutTransition");
								}
								
								// The timer restarts from zero for the next row, including after a
								// forced drop.
								timer = 0;
								currentRow++;

						}
		}
	}

	private IEnumerator delay(){
		yield return new WaitForSeconds(0.1f);
		CubeControl.fall = true;
	}
}
