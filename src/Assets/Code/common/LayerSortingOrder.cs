/*
 * Passes the given sorting order to the Renderer on the same GameObject.
 */
using UnityEngine;

public class LayerSortingOrder : MonoBehaviour
{
    public void setSortingOrder(int order)
    {
        GetComponent<Renderer>().sortingOrder = order;
    }
}
