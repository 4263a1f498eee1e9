/*
 * Loads the Main Menu scene on this component's first frame, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadMenuScren : MonoBehaviour {
	// Use this for initialization
	void Start () {
        SceneManager.LoadScene("Main Menu");
    }

    // Update is called once per frame
    void Update () {
		
	}
}
