/*
 * Survives scene loads and exposes itself statically to carry newlyCompeletedLevelSceneName
 * between scenes.
 */
using UnityEngine;

public class SessionData : MonoBehaviour
{
	public static SessionData script;

	public string newlyCompeletedLevelSceneName;

	public void Awake()
	{
		script = this;
		DontDestroyOnLoad(gameObject);
	}
}
