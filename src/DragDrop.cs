/*
 * Lets the player build a program by dragging blocks with the mouse. Pressing a toolbar block
 * clones it, pressing a placed block picks that block up, and while the button is held the block
 * follows the cursor within bounds. On release, DropItem deletes the block if it is over the
 * toolbar, inserts it beside the block it collides with, or appends it after the last row.
 * AdjustBlocksPostDrop then shifts the other blocks to close or open a row and moves the shared
 * next-row marker on CodeBoxManager. Nesting is kept both as parent/child links and as a
 * one-block-height indent, and each drop stores the top-level blocks in basicTowerCodeBlocks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using System.Linq;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class DragDrop : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    /// <summary>
    /// Signs for vertical shifts: UP adds a block height to a y position and DOWN subtracts one,
    /// since UI y grows upwards.
    /// </summary>
    private const float UP = 1.0f;
    private const float DOWN = -1.0f;

    /// <summary>
    /// Local height of the dragged block's rect, read at pick-up; moveNextY overwrites it with the
    /// screen-scaled value, so the blocks move by the unscaled height only while moveNextY runs
    /// after MoveAllBlocksBelow.
    /// </summary>
    private float blockHeight;
    private bool draggingItem;
    private GameObject draggedObject;

    /// <summary>
    /// Vector from the cursor to the block's position at pick-up, kept so the block does not jump
    /// to the cursor while dragged.
    /// </summary>
    private Vector2 touchOffset;
    /// <summary>
    /// World position at pick-up; its x is compared with the toolbar's left edge to tell a block
    /// moved within the code area from one cloned out of the toolbar.
    /// </summary>
    private Vector3 originalLocation;

    private bool fromToolbar;

    private enum DropType { Delete, Insert, AddToEnd };
    /// <summary>
    /// Set by DropItem just before AdjustBlocksPostDrop reads it to choose how the other blocks
    /// shift.
    /// </summary>
    private DropType lastDrop;

    private void DebugLog(string text) {
    }

    /// <summary>
    /// True while the left mouse button is held; only mouse input is read.
    /// </summary>
    private bool HasInput {
        get {
            return Input.GetMouseButton(0);
        }
    }

    private Vector2 CurrentTouchPosition {
        get {
            return Input.mousePosition;
        }
    }

    // Use this for initialization
    void Start () {
	}

	// Update is called once per frame
	void Update () {
        // Polled every frame; DragItem does nothing until a press has picked up a block.
        if (HasInput) {
            DragItem();
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        // pointerEnter is the object the pointer is over; with nothing under it no drag starts.
        GameObject touched = eventData.pointerEnter;
        if (touched != null) {
            PickUpItem(touched);
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        // Releases that did not start a drag are ignored.
        if (draggingItem) {
            DropItem();
            PrintCodeState();
        }
    }

    /// <summary>
    /// Lists the program from the top of the screen down: top-level blocks outside the toolbar
    /// sorted by descending y, each nester followed by its children in the same order.
    /// </summary>
    private void PrintCodeState() {
        DebugLog("XXXXXXXXXXXXXX CODE STATE XXXXXXXXXXXXXX");
        List<CodeBlock> allBlocks = new List<CodeBlock>(FindObjectsOfType<CodeBlock>());
        List<CodeBlock> topLevelBlocks = new List<CodeBlock>();
        foreach (CodeBlock block in allBlocks) {
            if (!block.IsOverToolbar() && block.GetParent() == null) {
                topLevelBlocks.Add(block);
            }
        }
        topLevelBlocks = topLevelBlocks.OrderBy(block => block.transform.position.y).Reverse().ToList();
        foreach (CodeBlock block in topLevelBlocks) {
            DebugLog(block.name);
            if (block.tag == "CodeBlockNester") {
                foreach (CodeBlock innerBlock in block.GetComponent<CodeBlockNester>().GetChildren().OrderBy(child => child.transform.position.y).Reverse().ToList()) {
                    DebugLog("\t" + innerBlock.name);
                }
            }
        }
        DebugLog("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
    }

    private void PrintDraggedObjectLocation() {
        DebugLog("World: " + draggedObject.transform.position + ". Local: " + draggedObject.transform.localPosition + ". Anchored: " + draggedObject.GetComponent<RectTransform>().anchoredPosition);
    }

    private void PickUpItem(GameObject hit) {
        if (hit) {
            Vector2 touch = CurrentTouchPosition;
            draggingItem = true;

            /*
             * The blocksTouched variable works adding +1
             * any time the user touches a block in the game
             */
            CodeBoxManager.instance.blocksTouched++;
            Debug.Log("blocks: " + CodeBoxManager.instance.blocksTouched);

            // A toolbar block is cloned so the toolbar keeps its source; only the clone of the if
            // block becomes a nester, every other clone a nestee, while a placed block is dragged
            // itself.
            if (hit.layer == LayerMask.NameToLayer("Toolbar")) {
                draggedObject = Instantiate(hit);
                if (draggedObject.name == "CodeBlockIf(Clone)") {
                    draggedObject.tag = "CodeBlockNester";
                }
                else {
                    draggedObject.tag = "CodeBlockNestee";
                }
            }
            else {
                draggedObject = hit;
            }

            // SetParent with worldPositionStays false keeps the old local coordinates, so the next
            // line puts the block back where it was on screen.
            draggedObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
            draggedObject.transform.SetPositionAndRotation(hit.transform.position, Quaternion.identity);

            DebugLog("---Picked up " + draggedObject.name + " (parent = " + draggedObject.transform.parent.name + ")---");
            PrintDraggedObjectLocation();

            originalLocation = draggedObject.transform.position;

            // The Dragging layer marks the block as in flight until DropItem sets it to Code
            // Blocks.
            draggedObject.layer = LayerMask.NameToLayer("Dragging");
            // Example: a block at (300, 200) pressed at (310, 190) gives an offset of (-10, 10).
            touchOffset = (Vector2)draggedObject.transform.position - touch;
            blockHeight = draggedObject.GetComponent<RectTransform>().rect.size.y;
        }
    }

    private void DragItem() {
        Vector2 touch = CurrentTouchPosition;
        if (draggingItem) {
            // Cursor plus offset, clamped by KeepInBounds: with offset (-10, 10) and the cursor at
            // (400, 250) the block goes to (390, 260) unless that is out of bounds.
            Vector3 dragPos = CodeBoxManager.instance.KeepInBounds(draggedObject, touch + touchOffset);
            draggedObject.transform.position = dragPos;
        }
    }

    /// <summary>
    /// Moves the shared next-row marker by one block: nextCodeBlockY moves in dir and nextYOffset
    /// moves the other way. Example: blockHeight 50, pixelRatios.y 0.8 and dir UP give 40, so
    /// nextCodeBlockY rises by 40 and nextYOffset falls by 40.
    /// </summary>
    private void moveNextY(float dir) {
        Vector2 pixelRatios = CodeBoxManager.instance.pixelRatios;
        blockHeight = blockHeight * pixelRatios.y;
        CodeBoxManager.instance.nextCodeBlockY += dir * blockHeight;
        CodeBoxManager.instance.nextYOffset -= dir * blockHeight;
    }

    /// <summary>
    /// A nester's children are first moved left by one scaled block height, undoing their indent;
    /// they are not destroyed with it.
    /// </summary>
    private void DeleteBlock(List<CodeBlock> allBlocks) {
        float ratio = CodeBoxManager.instance.ratio;
        DebugLog("Dropped CodeBlock over toolbar. Deleting.");
        if (draggedObject.tag == "CodeBlockNester") {
            List<CodeBlock> children = draggedObject.GetComponent<CodeBlockNester>().GetChildren();
            foreach (CodeBlock child in children) {
                child.transform.position += new Vector3(-blockHeight * ratio, 0, 0);
            }
        }
        // The block is also unlinked from its own nester so that nester's child list no longer
        // holds it.
        CodeBlockNester parent = draggedObject.GetComponent<CodeBlock>().GetParent();
        if (parent) {
            parent.RemoveChild(draggedObject.GetComponent<CodeBlock>());
        }
        Destroy(draggedObject);
    }

    private void InsertBlock(List<CodeBlock> allBlocks, Vector3 oldPos) {
        DebugLog("Dropped CodeBlock on top of other CodeBlock. Making room.");
        // SnapCoord both updates the parent links and returns the anchored position; only its x
        // and y are used.
        Vector3 newSnapPos = SnapCoord(draggedObject);
        draggedObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(newSnapPos.x, newSnapPos.y);
        if (!allBlocks.Contains(draggedObject.GetComponent<CodeBlock>())) {
            allBlocks.Add(draggedObject.GetComponent<CodeBlock>());
        }
    }

    private void AddBlockToEnd(Vector2 blockSize) {
        DebugLog("Dropped CodeBlock in the middle of nowhere. Placing at end.");
        // Anchors are top-left after DropItem, so x of half the width and y below nextYOffset
        // place the block on the next free row. Example: size (100, 40) and nextYOffset 120 give
        // (50, -140).
        Vector3 newSnapPos = new Vector3(blockSize.x / 2.0f, -CodeBoxManager.instance.nextYOffset - blockSize.y / 2.0f, 0.0f);
        Transform toolbarTrans = CodeBoxManager.instance.toolbar.transform;
        float width = toolbarTrans.GetComponent<RectTransform>().rect.size.x;
        // Left edge of the toolbar in world space: its centre x minus half its width scaled by
        // ratio.
        float toolbarMinX = toolbarTrans.position.x - width * CodeBoxManager.instance.ratio / 2.0f;
        // A block moved from the code area leaves a gap that AdjustBlocksPostDrop closes without
        // moving the end marker, so it lands one row higher: (50, -100) in the example.
        if (originalLocation.x < toolbarMinX) { // If dragging downwards
            newSnapPos += new Vector3(0, blockSize.y, 0);
        }
        draggedObject.GetComponent<RectTransform>().anchoredPosition = newSnapPos;
    }

    /// <summary>
    /// Shifts by dir times blockHeight every block outside the toolbar, other than the dragged one
    /// and including nested ones, whose world y is below loc.y plus half a block height, so the
    /// block in loc's own row moves too. Example: loc.y 300 and blockHeight 40 move every block
    /// below 320.
    /// </summary>
    private void MoveAllBlocksBelow(Vector3 loc, float dir) {
        DebugLog("MOVE BELOW: " + loc.y + (dir > 0 ? " (UP)" : " (DOWN)"));
        bool move = false;
        List<CodeBlock> allBlocks = new List<CodeBlock>(FindObjectsOfType<CodeBlock>());
        foreach (CodeBlock block in allBlocks) {
            if (block.gameObject != draggedObject && !block.IsOverToolbar()) {
                DebugLog("\tChecking " + block.name + " at " + block.transform.position);
                if (block.transform.position.y < loc.y + blockHeight / 2.0f) {
                    DebugLog("\tMoving " + block.name);
                    block.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, dir * blockHeight);
                    move = true;
                }
            }
        }
    }

    private void AdjustBlocksPostDrop() {
        // originalLocation left of the toolbar's edge means the block came from the code area,
        // otherwise from the toolbar.
        Transform toolbarTrans = CodeBoxManager.instance.toolbar.transform;
        float width = toolbarTrans.GetComponent<RectTransform>().rect.size.x;
        float toolbarMinX = toolbarTrans.position.x - width * CodeBoxManager.instance.ratio / 2.0f;
        switch (lastDrop) {
            // A deleted code-area block leaves a gap, so blocks below close it and the end marker
            // moves up; a discarded toolbar clone changes nothing.
            case DropType.Delete:
                if (originalLocation.x < toolbarMinX) { // If dragging downwards
                    MoveAllBlocksBelow(originalLocation, UP);
                    moveNextY(UP);
                }
                break;
            // A toolbar clone pushes blocks at and below its row down and moves the end marker
            // down; a moved block closes its old gap, then opens a new one, leaving the block
            // count and end marker unchanged.
            case DropType.Insert:
                if (originalLocation.x > toolbarMinX) { // If dragging upwards
                    MoveAllBlocksBelow(draggedObject.transform.position, DOWN);
                    moveNextY(DOWN);
                }
                else { // If dragging downwards
                    MoveAllBlocksBelow(originalLocation, UP);
                    MoveAllBlocksBelow(draggedObject.transform.position, DOWN);
                }
                break;
            // Appending a toolbar clone only extends the end marker; a moved block closes its old
            // gap, which AddBlockToEnd already allowed for.
            case DropType.AddToEnd:
                if (originalLocation.x > toolbarMinX) { // If dragging upwards
                    moveNextY(DOWN);
                }
                else { // If dragging downwards
                    MoveAllBlocksBelow(originalLocation, UP);
                }
                break;
            default:
                break;
        }
        Vector2 pixelRatios = CodeBoxManager.instance.pixelRatios;
        // Screen-scaled size of the dropped block; its height is also the indent step for
        // children.
        Vector2 size = Vector2.Scale(draggedObject.GetComponent<RectTransform>().rect.size, pixelRatios);
        if (draggedObject.tag == "CodeBlockNester") {
            CodeBlockNester nester = draggedObject.GetComponent<CodeBlockNester>();
            List<CodeBlock> children = nester.GetChildren();
            List<CodeBlock> changedChildren = new List<CodeBlock>();
            foreach (CodeBlock innerBlock in children) {
                // A nester dropped below some of its children no longer encloses them: each child
                // above it is unlinked and moved left by one block height to undo its indent.
                if (lastDrop != DropType.Delete && draggedObject.transform.position.y < innerBlock.transform.position.y) {
                    innerBlock.SetParent(null);
                    changedChildren.Add(innerBlock);
                    innerBlock.GetComponent<RectTransform>().anchoredPosition += new Vector2(-size.y, 0);
                }
            }
            // Removal waits for this second loop so the collection from GetChildren is not changed
            // while the first loop enumerates it.
            foreach (CodeBlock innerBlock in changedChildren) {
                DebugLog("Removing " + innerBlock.name);
                nester.RemoveChild(innerBlock);
            }
        }
    }

    private void DropItem() {
        Vector3 oldPos = draggedObject.transform.position;
        DebugLog("---Dropping " + draggedObject.name + " (parent = " + draggedObject.transform.parent.name + ")---");
        PrintDraggedObjectLocation();

        Vector2 pixelRatios = CodeBoxManager.instance.pixelRatios;
        // Top-left anchors under the background make anchoredPosition measure from its top-left
        // corner, the frame AddBlockToEnd and SnapCoord compute in; the world position is restored
        // afterwards because SetParent keeps local coordinates.
        draggedObject.transform.SetParent(GameObject.Find("Background").transform, false);
        draggedObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 1.0f);
        draggedObject.GetComponent<RectTransform>().anchorMax = new Vector2(0.0f, 1.0f);

        draggedObject.transform.position = oldPos;

        List<CodeBlock> allBlocks = new List<CodeBlock>(FindObjectsOfType<CodeBlock>());
        Vector3 scaledLocalPos = draggedObject.transform.localPosition * CodeBoxManager.instance.ratio;
        // size is the rect size scaled to screen pixels; the three cases are tried in order, so
        // being over the toolbar wins over a collision.
        Vector2 size = Vector2.Scale(draggedObject.GetComponent<RectTransform>().rect.size, pixelRatios);
        // A moved block leaves the nester it was in; SnapCoord links it again where it lands.
        CodeBlockNester oldParent = draggedObject.GetComponent<CodeBlock>().GetParent();
        if (oldParent) {
            oldParent.RemoveChild(draggedObject.GetComponent<CodeBlock>());
            draggedObject.GetComponent<CodeBlock>().SetParent(null);
        }
        // If you should remove draggedObject:
        if (draggedObject.GetComponent<CodeBlock>().IsOverToolbar()) {
            DeleteBlock(allBlocks);
            lastDrop = DropType.Delete;
        }
        // If you should add draggedObject to a CodeBlockNester object:
        else if (draggedObject.GetComponent<CodeBlock>().GetCollision() != null) {
            InsertBlock(allBlocks, scaledLocalPos);
            lastDrop = DropType.Insert;
        }
        // If you should just snap draggedObject back to its nearest location:
        else {
            AddBlockToEnd(size);
            lastDrop = DropType.AddToEnd;
        }
        AdjustBlocksPostDrop();

        draggedObject.layer = LayerMask.NameToLayer("Code Blocks");
        // Cleared only after the drop is applied; the next press starts a new drag.
        draggingItem = false;

        // Same filter as GetTopLayer: blocks outside the toolbar with no parent, sorted by
        // ascending world y, so the lowest block on screen comes first.
        List<CodeBlock> topLevelBlocks = new List<CodeBlock>();
        foreach (CodeBlock block in allBlocks) {
            if (!block.IsOverToolbar() && block.GetParent() == null) {
                topLevelBlocks.Add(block);
            }
        }

        DebugLog("nextCodeBlockY: " + CodeBoxManager.instance.nextCodeBlockY);
        CodeBoxManager.instance.basicTowerCodeBlocks = topLevelBlocks.OrderBy(block => block.transform.position.y).ToList();
    }

    /// <summary>
    /// Returns an anchored position beside the block obj collides with and links obj to the right
    /// parent. The row offset is 0 when the drag started above the target, taking its row, else
    /// minus one block height, the row below. Example: height 40, target at (60, -100): from above
    /// (60, -100), from below (60, -140).
    /// </summary>
    private Vector3 SnapCoord(GameObject obj) {
        Vector3 pos = obj.transform.position;
        GameObject closestSnap = obj.GetComponent<CodeBlock>().GetCollision();
        if (closestSnap != null) {
            CodeBlockNester parentScript = closestSnap.gameObject.GetComponent<CodeBlockNester>();
            Vector2 ratios = CodeBoxManager.instance.pixelRatios;
            Vector2 size = Vector2.Scale(closestSnap.GetComponent<RectTransform>().rect.size, ratios);

            CodeBlock objScript = obj.GetComponent<CodeBlock>();
            float movey = originalLocation.y > closestSnap.transform.position.y ? 0.0f : -size.y;
            // Dropping onto a nester makes obj its child, indented right by one block height:
            // (100, -100) in the example.
            if (parentScript) { // If collided with a CodeBlockNester, insert as child.
                objScript.SetParent(parentScript);
                parentScript.AddToChildren(objScript);
                return closestSnap.GetComponent<RectTransform>().anchoredPosition + new Vector2(size.y, movey);
            }
            else { // If not, just insert normally.
                CodeBlockNestee childScript = closestSnap.gameObject.GetComponent<CodeBlockNestee>();
                // wasParent means obj is a nester already holding the target; sharedParent means
                // the target's parent is obj. In either case obj keeps its parent and is not added
                // as its own child; otherwise it joins the target's nester, if any.
                bool wasParent = obj.GetComponent<CodeBlock>().tag == "CodeBlockNester" && obj.GetComponent<CodeBlockNester>().GetChildren().Contains(childScript);
                bool sharedParent = childScript.GetParent() == objScript;
                if (childScript) {
                    if (!wasParent && !sharedParent) {
                        objScript.SetParent(childScript.GetParent());
                    }
                    if (childScript.GetParent() && !sharedParent) {
                        childScript.GetParent().AddToChildren(objScript);
                    }
                }
                // When obj held the target, the target is indented under it, so obj moves left by
                // one block height to sit at the outer level.
                float movex = wasParent ? -size.y : 0.0f;
                return closestSnap.GetComponent<RectTransform>().anchoredPosition + new Vector2(movex, movey);
            }
        }
        return pos; // If no snap points close by, return original position.
    }
}
