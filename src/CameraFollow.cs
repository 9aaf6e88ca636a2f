/*
 * Tints the main, big and small cameras with the background colour picked by the map's standard
 * texture, and moves the main camera smoothly after the cube each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject cube;
    public float cameraSpeed;
    public List<Color32> backgrounds;
    private Vector3 atstumas1;

    void Start()
    {
        // backgrounds must contain an entry at index standardTexture, or this line throws.
        Camera.main.backgroundColor = backgrounds[MapGenerator.Instance.standardTexture];
        Refs.Instance.cameraBig.GetComponent<Camera>().backgroundColor = backgrounds[MapGenerator.Instance.standardTexture];
        Refs.Instance.cameraSmall.GetComponent<Camera>().backgroundColor = backgrounds[MapGenerator.Instance.standardTexture];
        // The starting position is captured once and serves as the fixed base for every later
        // target.
        atstumas1 = Camera.main.transform.position;
    }

    public void restart()
    {
        Camera.main.backgroundColor = backgrounds[MapGenerator.Instance.standardTexture];
        Refs.Instance.cameraBig.GetComponent<Camera>().backgroundColor = backgrounds[MapGenerator.Instance.standardTexture];
        Refs.Instance.cameraSmall.GetComponent<Camera>().backgroundColor = backgrounds[MapGenerator.Instance.standardTexture];
    }

    void Update()
    {
        // The target moves x and z by the same amount, |cubeSize|/2 × (z + x)/10 of the cube,
        // while y stays fixed. For cubeSize 2 with the cube at x 10 and z 20 that is 1 × 3 = 3
        // units. Each frame the camera covers cameraSpeed × deltaTime of the remaining gap.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(atstumas1.x + ((Mathf.Sqrt(CubeControl.Instance.cubeSize * CubeControl.Instance.cubeSize)) / 2) * (CubeControl.Instance.transform.position.z / 10 + CubeControl.Instance.transform.position.x / 10), atstumas1.y, atstumas1.z + ((Mathf.Sqrt(CubeControl.Instance.cubeSize * CubeControl.Instance.cubeSize)) / 2) * (CubeControl.Instance.transform.position.z / 10 + CubeControl.Instance.transform.position.x / 10)), cameraSpeed * Time.deltaTime);
    }
}
