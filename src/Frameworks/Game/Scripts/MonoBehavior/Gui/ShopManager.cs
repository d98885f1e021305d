/*
 * Persistent singleton that creates the in-app store and loads its inventory when it wakes.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {

	public static ShopManager script;
	public InAppStore system;

	public void Awake() {
		script = this;
		DontDestroyOnLoad(gameObject);
		system = new InAppStore();
		system.LoadInventory();
	}

}
