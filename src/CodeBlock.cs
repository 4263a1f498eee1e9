/*
 * Base for draggable code blocks. It holds the link to a parent 'if' block and, every frame,
 * records the first other code block hit by a short downward box cast. IsOverToolbar tells whether
 * a block still sits in the toolbar strip.
 */
using System.Linq;
using UnityEngine;

public abstract class CodeBlock : MonoBehaviour
{
    protected BoxCollider2D boxCollider;
    
    protected CodeBlockNester parent;

    protected GameObject collision;

    protected int level;

    public CodeBlock(CodeBlockNester parent = null)
    {
        this.parent = parent;
        this.collision = null;
    }

    public void SetParent(CodeBlockNester parent)
    {
        this.parent = parent;
    }

    public CodeBlockNester GetParent()
    {
        return this.parent;
    }
        
    public GameObject GetCollision()
    {
        return this.collision;
    }
    
    protected virtual void Start()
    {
        boxCollider = GetComponent<BoxCollider2D>();
        level = 0;
    }

    protected virtual void Update()
    {
        // The box size is scaled by CodeBoxManager.ratio to match the units of transform.position.
        // Hits on this block are skipped, and a default hit has a null transform, which leaves
        // collision null.
        int codeBlockLayer = 1 << LayerMask.NameToLayer("Code Blocks");
        Vector3 thisOrigin = transform.position;
        Vector2 thisSize = gameObject.GetComponent<RectTransform>().rect.size * CodeBoxManager.instance.ratio;
        RaycastHit2D hit = Physics2D.BoxCastAll(thisOrigin, thisSize, 0.0f, -Vector2.up, 1.0f, codeBlockLayer).FirstOrDefault(h => h.transform != transform);
        if (hit.transform != null && hit.transform != transform)
        {
            collision = hit.transform.gameObject;
        }
        else
        {
            collision = null;
        }
    }

    public bool IsOverToolbar()
    {
        Vector2 vec = gameObject.transform.position;
        Transform toolbarTransform = CodeBoxManager.instance.toolbar.transform;
        float toolbarWidth = toolbarTransform.GetComponent<RectTransform>().rect.size.x;
        float leftBoundX = toolbarTransform.position.x - (toolbarWidth * CodeBoxManager.instance.ratio) / 2.0f;

        // Only x is tested. With the toolbar centre at 900, a width of 200 and a ratio of 1, the
        // left edge is 800, so a block at x 850 counts as over the toolbar.
        return vec.x > leftBoundX;
    }
}
