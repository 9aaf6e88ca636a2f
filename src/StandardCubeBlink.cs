/*
 * Cycles a cube's texture through CubeControl's standardTextures, one step each time
 * textureChangeTime seconds pass. It writes to sharedMaterial, so every renderer using that
 * material changes too. The counter starts at 0, so the first change shows texture 1: with 3
 * textures the order is 1, 2, 0, 1.
 */
using UnityEngine;

public class StandardCubeBlink : MonoBehaviour {

	public float textureChangeTime;
	public Texture cubeDisabled;
	private float timer;
	private int skaitliukas;
	private MeshRenderer cubeRenderer;

	void Start () {
		cubeRenderer = transform.GetChild (0).GetChild (0).transform.GetComponent<MeshRenderer> ();
	}

	void Update () {
		timer += Time.deltaTime;
		if (timer >= textureChangeTime) {
			timer = 0;
			skaitliukas += 1;
			if (skaitliukas >= CubeControl.Instance.standardTextures.Count)
				skaitliukas = 0;
			cubeRenderer.sharedMaterial.mainTexture = CubeControl.Instance.standardTextures [skaitliukas];
		}
	}
}
