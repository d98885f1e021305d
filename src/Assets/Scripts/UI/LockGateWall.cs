/*
 * Sends Unlock and Reset to every wall container; pressing the t and y keys triggers them from
 * Update.
 */
using UnityEngine;

public class LockGateWall : MonoBehaviour {
    [SerializeField]
    private LockGateWallContainer[] _lockGateWallContainer;

    [SerializeField]
    private Transform _wallContainer;

    private void Update()
    {
        if (Input.GetKeyDown("t"))
        {
            Unlock();
        }
        if (Input.GetKeyDown("y"))
        {
            Reset();
        }
    }

    public void Unlock()
    {
        for (int i = 0; i < _lockGateWallContainer.Length; i++)
        {
            // The coroutine runs on the container itself, so that container's ResetPos can stop it
            // with StopAllCoroutines.
            _lockGateWallContainer[i].StartCoroutine(_lockGateWallContainer[i].Unlock());
        }
    }

    public void Reset()
    {
        for (int i = 0; i < _lockGateWallContainer.Length; i++)
        {
            _lockGateWallContainer[i].ResetPos();
        }
    }
}
