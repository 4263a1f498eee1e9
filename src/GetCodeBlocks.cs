/*
 * Keeps one shared instance, registered with GameManager, that on request lists the top-level
 * program: blocks outside the toolbar with no parent, sorted by ascending world y so the lowest on
 * screen comes first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GetCodeBlocks : MonoBehaviour {

    public static GetCodeBlocks instance = null;

    // Use this for initialization
    private void Awake() {
        // GameManager.instance must already exist here; any later copy destroys its own
        // GameObject.
        if (instance == null) {
            instance = this;
            GameManager.instance.getCodeBlocks = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
    }

    public List<CodeBlock> GetTopLayer() {
        CodeBlock[] allBlocks = FindObjectsOfType<CodeBlock>(); // array of all the blocks on the screen
        List<CodeBlock> topLevelBlocks = new List<CodeBlock>();
        foreach (CodeBlock block in allBlocks) 
            if (!block.IsOverToolbar() && block.GetParent() == null) 
                topLevelBlocks.Add(block);

        // returns a list of the top layer CodeBlocks 
        return topLevelBlocks.OrderBy(block => block.transform.position.y).ToList();
    }

    void Start() { }
    void Update() { }
}
