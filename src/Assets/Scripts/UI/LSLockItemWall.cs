/*
 * Forwards BreakApart to the LockGateWall required on the same GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(LockGateWall))]
public class LSLockItemWall : MonoBehaviour
{
    public void BreakApart()
    {
        GetComponent<LockGateWall>().Unlock();
    }
}
