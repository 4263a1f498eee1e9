/*
 * An 'if' block that keeps an ordered list of child blocks, which Button reads as the condition's
 * actions.
 */
using System.Collections.Generic;
using UnityEngine;

public class CodeBlockNester : CodeBlock
{
    List<CodeBlock> children;

    public CodeBlockNester() : base(null) { }

    protected override void Start()
    {
        // The list exists only after Start; before that GetChildren returns null, which
        // readyToPlay treats as not ready.
        children = new List<CodeBlock>();
        base.Start();
    }

    public void AddToChildren(CodeBlock child)
    {
        children.Add(child);
    }

    public List<CodeBlock> GetChildren()
    {
        return this.children;
    }

    public void RemoveChild(CodeBlock child)
    {
        children.Remove(child);
    }

    private void Update()
    {
        base.Update();
    }
}
