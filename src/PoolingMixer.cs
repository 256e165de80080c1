/*
 * Spreads requests across several pools, picking one at random on each GetObject call, and counts
 * or clears all of them together.
 */
using UnityEngine;

public class PoolingMixer : MonoBehaviour {

    public Pooling[] poolings;

    public int CountActiveObjects() {
        int result = 0;

        foreach (Pooling pooling in poolings) {
            result += pooling.CountActiveObjects();
        }

        return result;
    }

    public GameObject GetObject () {
        // The int overload excludes the upper bound, so the index is valid; if the chosen pool is
        // full, null is returned even when another pool has room.
        int randomPooling = Random.Range(0, poolings.Length);
        Pooling pooling = this.poolings[randomPooling];

        return pooling.GetObject();
    }

    public void ReleaseObject(GameObject objectToRelease) {
        objectToRelease.SetActive(false);
    }

    public void ReleaseAllObjects() {
        foreach (Pooling pooling in poolings) {
            pooling.ReleaseAllObjects();
        }
    }
}
