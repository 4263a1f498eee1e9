/*
 * Turns the blocks on the coding screen into a tower behaviour when the start button is clicked,
 * then loads the next scene. OnPointerClick first checks CodeBoxManager.readyToPlay. On success it
 * logs analytics and builds a TowerBehavior from getTopLevelBlocks through implementBehavior. It
 * then stores the behaviour in GameManager.towerBehaviors and picks a scene from the game mode and
 * current player. Block kinds are recognised by their C# subtype and by substrings of their
 * GameObject names.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class Button : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Set true just before the behaviour is built, so later clicks return at once; Start and a
    /// failed check reset it to false.
    /// </summary>
    public bool pressed;

    /// <summary>
    /// Once the empty-screen message box has invoked its callback, a press with no blocks is let
    /// through instead of showing the hint again.
    /// </summary>
    private bool hasShownEmptyCodeScreenPopup = false;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (pressed)
        {
            return;
        }
        // These queries are lazy, so each Count() below runs FindObjectsOfType again. Blocks over
        // the toolbar are excluded, but nested blocks are still counted, unlike in
        // getTopLevelBlocks.
        IEnumerable<CodeBlock> topLevelBlocksWithToolbar = Object.FindObjectsOfType<CodeBlock>();
        IEnumerable<CodeBlock> topLevelBlocks = topLevelBlocksWithToolbar.Where(codeBlock => !codeBlock.IsOverToolbar());
        // 'if' blocks are recognised by tag here and in readyToPlay.
        IEnumerable<CodeBlock> ifBlocks = topLevelBlocks.Where(block => block.tag == "CodeBlockNester");

        if (CodeBoxManager.instance.readyToPlay)
        {
            Debug.Log(topLevelBlocks.Count());
            // With no placed blocks before the hint has been acknowledged, the hint is shown and
            // the method stops without setting pressed.
            if (topLevelBlocks.Count() == 0 && !this.hasShownEmptyCodeScreenPopup)
            {
                MessageBoxHelper.showMessageBox(
                    "Try dragging some code blocks on the screen to define how your tower will attack!", 
                    () => {
                        this.hasShownEmptyCodeScreenPopup = true;
                        Debug.Log("after: " + this.hasShownEmptyCodeScreenPopup);
                    }
                );
                return;
            }

            pressed = true;

            Debug.Log(this.hasShownEmptyCodeScreenPopup);

            AnalyticsEvent.Custom("start_button_clicked", new Dictionary<string, object>
            {
                { "total_blocks", topLevelBlocks.Count() },
                { "num_if_blocks", ifBlocks.Count() },
                { "level_name", GameManager.instance.level },
                { "gameplay_mode", GameManager.instance.currentGameMode },
                { "total_blocks_touched", CodeBoxManager.instance.blocksTouched }
            });
            
            // The Awake of TowerBehavior creates its conditions list, so addCondition works right
            // away.
            TowerBehavior towerBehavior = ScriptableObject.CreateInstance<TowerBehavior>();

            implementBehavior(getTopLevelBlocks(), ref towerBehavior);
            GameManager.instance.towerBehaviors.Add(towerBehavior);

            string nextSceneName = string.Empty;
            // Two-player play runs the coding screen twice: player one's press hands over to
            // player two on the same coding scene, and player two's press goes to the map.
            switch (GameManager.instance.currentGameMode)
            {
                case GameMode.SINGLE_PLAYER:
                    nextSceneName = "Map";
                    break;
                case GameMode.TWO_PLAYER:
                    if (GameManager.instance.currentPlayer == PlayerNumber.PLAYER_ONE)
                    {
                        GameManager.instance.currentPlayer = PlayerNumber.PLAYER_TWO;
                        nextSceneName = "CodeSnapGrid";
                    }
                    else if (GameManager.instance.currentPlayer == PlayerNumber.PLAYER_TWO)
                    {
                        GameManager.instance.currentPlayer = PlayerNumber.PLAYER_ONE;
                        nextSceneName = "Map";
                    }
                    break;
                default:
                    nextSceneName = string.Empty;
                    break;
            }
            SceneManager.LoadScene(nextSceneName);
        }
        else
        {
            AnalyticsEvent.Custom("start_button_failed", new Dictionary<string, object>
            {
                { "total_blocks", topLevelBlocks.Count() },
                { "num_if_blocks", ifBlocks.Count() },
                { "level_name", GameManager.instance.level },
                { "gameplay_mode", GameManager.instance.currentGameMode },
                { "total_blocks_touched", CodeBoxManager.instance.blocksTouched },
            });
            // Reached when some placed 'if' block has no children; pressed stays false so the
            // player can fix it and press again.
            MessageBoxHelper.showMessageBox("Try putting an action block under the 'if' block" +
                " by dragging the action block on top of the 'if' block");
            pressed = false;
        }
    }

    /// <summary>
    /// Returns parentless blocks left of the toolbar, sorted from top to bottom of the screen.
    /// Blocks that have a parent are reached through their nester's GetChildren instead.
    /// </summary>
    List<CodeBlock> getTopLevelBlocks()
    {
        List<CodeBlock> allCodeBlocks = new List<CodeBlock>(Object.FindObjectsOfType<CodeBlock>());

        List<CodeBlock> topLevelBlocks = new List<CodeBlock>();

        foreach (CodeBlock block in allCodeBlocks)
        {
            if (!block.IsOverToolbar() && block.GetParent() == null)
            {
                topLevelBlocks.Add(block);
            }
        }

        // Sort top level blocks in descending order from top of screen to bottom
        List<CodeBlock> descendingTopLevelBlocks = topLevelBlocks.OrderByDescending(block => block.transform.position.y).ToList();

        return descendingTopLevelBlocks;
    }

    /// <summary>
    /// Walks the blocks in screen order. Each standalone action block overwrites staticAttackType,
    /// so the lowest one wins: Arrow above Magic gives MAGIC. Each 'if' block adds one Condition
    /// whose type is the dropdown index cast to ConditionType, so the option order must match the
    /// enum order, and whose actions follow the order of its children.
    /// </summary>
    void implementBehavior(List<CodeBlock> blocks, ref TowerBehavior behavior) {
        foreach (CodeBlock block in blocks)
        {
            if (block is CodeBlockNestee) {
                behavior.staticAttackType = AttackTypeFromName(block.name);
            } else if (block is CodeBlockNester) {
                CodeBlockNester nestedBlock = block.GetComponent<CodeBlockNester>();
                Condition condition = new Condition();
                Dropdown dropdown = nestedBlock.GetComponentInChildren<Dropdown>();
                condition.type = (ConditionType) dropdown.value;

                List<CodeBlock> thenBlocks = nestedBlock.GetChildren();
                foreach (CodeBlock thenBlock in thenBlocks) {
                    ActionType action = ActionTypeFromName(thenBlock.name);
                    condition.actions.Add(action);
                }
                behavior.addCondition(condition);
            }
        }
         
        Debug.Log(behavior.staticAttackType);
    }

    /// <summary>
    /// Contains rather than equality lets names with suffixes such as "(Clone)" still match; a name
    /// that matches none yields NONE.
    /// </summary>
    AttackType AttackTypeFromName(string name) {
        if (name.Contains("CodeBlockArrow")) {
            return AttackType.ARROW;
        } else if (name.Contains("CodeBlockMagic")) {
            return AttackType.MAGIC;
        } else if (name.Contains("CodeBlockRandom")) {
            return AttackType.RANDOM;
        }
        return AttackType.NONE;
    }

    ActionType ActionTypeFromName(string name) {
        if (name.Contains("CodeBlockArrow")) {
            return ActionType.CHANGE_TO_ARROW;
        } else if (name.Contains("CodeBlockMagic")) {
            return ActionType.CHANGE_TO_MAGIC;
        } else if (name.Contains("CodeBlockRandom")) {
            return ActionType.CHANGE_TO_RANDOM;
        }
        // A child name that matches no known block falls back to the arrow action.
        return ActionType.CHANGE_TO_ARROW;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Picks the sprite for what a press will do: StartSprite when the map comes next,
        // NextPlayer when player one hands over.
        pressed = false;
        if (GameManager.instance.currentGameMode == GameMode.SINGLE_PLAYER)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Sprites/code/StartSprite");
        }
        else
        {
            switch(GameManager.instance.currentPlayer)
            {
                case PlayerNumber.PLAYER_ONE:
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Sprites/code/NextPlayer");
                    break;
                case PlayerNumber.PLAYER_TWO:
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Sprites/code/StartSprite");
                    break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
