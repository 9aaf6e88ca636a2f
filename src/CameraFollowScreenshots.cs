/*
 * Each frame, keeps this object at height 100 directly above the main camera's x and z.
 */
using UnityEngine;

public class CameraFollowScreenshots : MonoBehaviour
{
    void Update()
    {
        transform.position = new Vector3(Camera.main.transform.position.x, 100, Camera.main.transform.position.z);
    }
}
