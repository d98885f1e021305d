/*
 * Writes tintColor to the renderer's material in Awake and again every frame, so changes to the
 * field show at once.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MeshMaterialColor : MonoBehaviour {
    private Renderer _renderer;
    public Color tintColor;

    public void Awake()
    {
        _renderer = GetComponent<Renderer>();
        _renderer.material.color = tintColor;
    }

    public void Update()
    {
        _renderer.material.color = tintColor;
    }
}
