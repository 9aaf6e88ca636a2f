/*
 * Marks a wall of the map, so that MapGenerator.RemoveWall can find it.
 */
using UnityEngine;

public class WallType : MonoBehaviour {
}
