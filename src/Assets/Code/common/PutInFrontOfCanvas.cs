/*
 * Gives this object's LayerSortingOrder a value one above the nearest parent Canvas, placing it in
 * front of that canvas.
 */
using UnityEngine;

[RequireComponent(typeof(LayerSortingOrder))]
public class PutInFrontOfCanvas : MonoBehaviour
{
    LayerSortingOrder _layerSortingOrder;

    public void PlaceInFrontOfCanvas()
    {
        _layerSortingOrder = GetComponent<LayerSortingOrder>();
        var canvas = GetComponentInParent<Canvas>();
        // For example, a canvas sortingOrder of 5 sets 6.
        _layerSortingOrder.setSortingOrder(canvas.sortingOrder + 1);
    }
}
