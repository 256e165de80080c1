/*
 * Keeps a fixed array of inactive copies of a template object, created once in Awake, and hands
 * them out by switching them on. An object's active flag is the only record of whether it is in
 * use.
 */
using UnityEngine;

public class Pooling : MonoBehaviour {

    public GameObject patternObject;

    private GameObject[] pool;
    public int size = 25;

    void Awake() {
        pool = new GameObject[size];

        // The template is switched off before cloning so every copy starts inactive and therefore
        // free.
        patternObject.SetActive(false);
        for (int i = 0; i < size; i++) {
            pool[i] = Instantiate(patternObject);
        }
    }

    public int CountActiveObjects() {
        int result = 0;

        for (int i = 0; i < size; i++) {
            if (pool[i].activeSelf) {
                result++;
            }
        }

        return result;
    }

    public GameObject GetObject() {
        for (int i = 0; i < size; i++) {
            if (!pool[i].activeSelf) {
                pool[i].SetActive(true);
                return pool[i];
            }
        }

        // Null means all size objects are active; the pool never grows.
        return null;
    }

    public void ReleaseObject(GameObject objectToRelease) {
        objectToRelease.SetActive(false);
    }

    public void ReleaseAllObjects() {
        for (int i = 0; i < size; i++) {
            pool[i].SetActive(false);
        }
    }
}
