/*
 * Generic singleton base: each subclass T gets its own static script, set in Awake.
 */
using UnityEngine;

public class Manager<T> : MonoBehaviour where T : Manager<T>
{
	public static T script;

	public virtual void Awake()
	{
		script = (T)this;
	}
}
