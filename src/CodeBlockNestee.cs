/*
 * An action block, used either on its own or as a child of an 'if' block; its GetParent hides the
 * base method but returns the same field.
 */
using UnityEngine;

public class CodeBlockNestee : CodeBlock
{
    public CodeBlockNestee() : base(null) { }

    protected override void Start()
    {
        // Empty for now.
    }


    public CodeBlockNester GetParent() { return this.parent; }

    private void Update()
    {
        base.Update();
    }
}
