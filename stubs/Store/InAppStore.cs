// Stand-in for the billing store behind ShopManager (no store here): answers unpaid; only GrantForTest makes it own.
using System.Collections.Generic;
using UnityEngine;

public class InAppStore {
	public delegate void StoreEvent();
	const float NextFrame = 0.001f;

	public static List<Product> catalog = new List<Product>();
	static readonly HashSet<string> _owned = new HashSet<string>();

	static InAppStore() { EngineLoop.onReset += () => { catalog = new List<Product>(); _owned.Clear(); }; }

	public event StoreEvent onInventoryLoaded, onPurchaseDone, onRestoreDone;
	bool _loaded;

	public void LoadInventory() {
		EngineLoop.Schedule(NextFrame, () => {
			_loaded = true;
			if (onInventoryLoaded != null) onInventoryLoaded();
		});
	}

	public bool wasInventoryLoaded() { return _loaded; }
	public Product getProduct(string id) { return _loaded ? catalog.Find(p => p.id == id) : null; }
	public bool owns(string id) { return _owned.Contains(id); }

	public void RestoreProducts() {
		EngineLoop.Schedule(NextFrame, () => { if (onRestoreDone != null) onRestoreDone(); });
	}

	public void GrantForTest(string id) {
		_owned.Add(id);
		if (onPurchaseDone != null) onPurchaseDone();
	}
}
