/*
 * Scene singleton that holds the level's world bounds.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{
	public static LevelInfo script;

	public Bounds bounds;

	public void Awake()
	{
		script = this;
	}
}
