using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps lines hidden from the inspector.
/// </summary>
public class CodeBox : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> lines;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
