/*
 * Keeps its GameObject alive across scene loads by marking it on Awake.
 */
using UnityEngine;

public class DDOL : MonoBehaviour
{
    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }
}
