/*
 * Spawns the CodeBoxManager prefab on Awake only when no instance exists yet.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

    public GameObject codeBoxManager;

    private void Awake() {
        if (CodeBoxManager.instance == null)
            Instantiate(codeBoxManager);
    }
}
