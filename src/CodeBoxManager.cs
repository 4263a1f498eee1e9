/*
 * Sets up the coding screen as a singleton. Awake registers with GameManager and finds scene
 * objects by name. It also shows or hides toolbar blocks and sets the 'if' dropdown options for
 * the level, then shows that level's tutorial. Start derives the pixel ratios and world size that
 * CodeBlock and Button use, and places the start button and tower image. readyToPlay reports
 * whether every placed 'if' block has a child.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class CodeBoxManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy their GameObject, so CodeBlock and Button reach
    /// the first manager.
    /// </summary>
    public static CodeBoxManager instance = null;

    public Transform canvas;
    public Transform toolbar;
    public Transform codeBlockIf;
    public Transform codeBlockMagic;
    public Transform codeBlockArrow;
    public Transform startButton;
    public Transform towerImage;

    public const bool DEBUG = false;
    /// <summary>
    /// Half-unit nudge added on any axis whose size is odd; used by UpperLeft and GetOffset.
    /// </summary>
    public float offset = 0.5f;

    public float gridSize = 100.0f;
    public Vector2 worldDimensions;
    public float gameWidth;
    public float gameHeight;

    /// <summary>
    /// Reported in Button's analytics events.
    /// </summary>
    public int blocksTouched;

    private enum CodeBlockType { PARENT, CHILD };

    private float toolbarGap = 50.0f;

    private Scene thisScene;

    public List<CodeBlock> basicTowerCodeBlocks;

    // The x position of where the most recent toolbar item was dragged to.
    public float nextCodeBlockX;
    // The y position of where the most recent toolbar item was dragged to.
    public float nextCodeBlockY;
    // The y offset to also apply to the position when the next codeblock is dragged out.
    public float nextYOffset;

    public float blockHeight;

    public float pixelRatioX;
    public float pixelRatioY;

    public Vector2 pixelRatios;

    public float ratio;

    private bool first = true;

    void Awake() 
    {
        
        // Only the first instance runs setup. GameObject.Find returns only active objects, so the
        // named objects must be active when this runs.
        if (instance == null)
        {
            instance = this;
            GameManager.instance.codeBoxManager = this;
            
            canvas = GameObject.Find("Canvas").transform;
            toolbar = GameObject.Find("Toolbar").transform;
            startButton = GameObject.Find("StartButton").transform;
            towerImage = GameObject.Find("Tower Image").transform;

            // Runs in Awake, so blocks are hidden and dropdown options set before the first frame.
            this.addCodeBlocksForLevel();

            if (GameManager.instance.currentGameMode == GameMode.SINGLE_PLAYER)
            {
                this.showTutorialMessageBox();
            }

            thisScene = SceneManager.GetActiveScene();
            AnalyticsEvent.Custom("code_screen_start", new Dictionary<string, object>
            {
                { "level_num", GameManager.instance.level },
                { "gameplay_mode", GameManager.instance.currentGameMode }
            });
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void initToolbar()
    {
        // Clones the toolbar under the canvas and anchors it at the bottom centre. Its centre goes
        // to half its own size, which puts its lower-left corner at the world origin.
        Transform instance = Instantiate(toolbar);
        instance.SetParent(canvas);

        RectTransform rect = instance.GetComponent<RectTransform>();
        rect.anchorMin = new Vector2(0.5f, 0.0f);
        rect.anchorMax = new Vector2(0.5f, 0.0f);

        Vector2 rectSize = rect.rect.size;

        Vector3 newPos = new Vector3(rectSize.x / 2, rectSize.y / 2, 0f);

        instance.SetPositionAndRotation(newPos, Quaternion.identity);
    }

    private void addCodeBlocksForLevel()
    {
        GameObject ifBlock = GameObject.Find("CodeBlockIf");
        GameObject magicBlock = GameObject.Find("CodeBlockMagic");
        GameObject arrowBlock = GameObject.Find("CodeBlockArrow");
        GameObject randomBlock = GameObject.Find("CodeBlockRandom");
        // Level 1 hides If and Random, level 2 hides Random, and level 3 keeps all of them; any
        // other level leaves every block as placed. The dropdown order sets the index that Button
        // casts to ConditionType.
        switch (GameManager.instance.level)
        {
            case 1:
                ifBlock.SetActive(false);
                randomBlock.SetActive(false);
                break;

            case 2:
                randomBlock.SetActive(false);
                List<string> level2Options = new List<string>();
                level2Options.Add("enemyIsSoldier");
                level2Options.Add("enemyIsWizard");
                this.setDropdownOptions(level2Options);
                // Hide the Random block
                break;

            case 3:
                // Enable If, Random

                List<string> level3Options = new List<string>();
                level3Options.Add("enemyIsSoldier");
                level3Options.Add("enemyIsWizard");
                level3Options.Add("enemyIsGolem");
                this.setDropdownOptions(level3Options);
                break;
        }
    }

    private void setDropdownOptions(List<string> options)
    {
        Dropdown dropdownMenu = GameObject.Find("EnemyTypeDropdown").GetComponent<Dropdown>();
        // Clearing first replaces the options rather than appending to the scene's defaults.
        dropdownMenu.ClearOptions();
        dropdownMenu.AddOptions(options);
    }

    private void showTutorialMessageBox()
    {
        switch (GameManager.instance.level)
        {
            case 1:
                MessageBoxHelper.showMessageBox("Welcome to Tower Code! Here is your coding screen. Drag these blocks onto the screen to equip an attack for your tower, then press Start when you're ready! \nTip: You can only equip one attack at a time.");
                break;
            case 2:
                MessageBoxHelper.showMessageBox("Use this 'if' block to give your tower an advantage against certain enemies.\n\nTip: Arrows are more effective against Wizards, and Magic is more effective against Soldiers.");
                break;
            case 3:
                MessageBoxHelper.showMessageBox("There's a new enemy approaching! Golems have more health than wizards and soldiers. Try exploring with different attacks to see what works the best.\nTip: A random attack shoots a special bullet that does a random amount of damage to any enemy.");
                break;
        }
    }

    /// <summary>
    /// Adds half the rounded size, plus offset on odd sizes. A size of 4 adds 2, and a size of 3
    /// adds Mathf.Round(1.5)=2 plus 0.5, giving 2.5. The z returned is the size's z, not the
    /// position's.
    /// </summary>
    public Vector3 UpperLeft(GameObject obj)
    {
        Vector3 vec = obj.transform.position;

        Vector3 size = obj.GetComponent<Renderer>().bounds.size;
        float newX = vec.x + Mathf.Round(size.x / 2) + ((size.x % 2 == 0) ? 0 : offset);
        float newY = vec.y + Mathf.Round(size.y / 2) + ((size.y % 2 == 0) ? 0 : offset);

        return new Vector3(newX, newY, size.z);
    }

    /// <summary>
    /// Clamps pos so an object of this rect size, centred on pos, stays within 0..worldDimensions.
    /// For a width of 100 in a world 800 wide, x 20 becomes 50 and x 790 becomes 750. The upper
    /// checks run last, so they win when the object is larger than the world.
    /// </summary>
    public Vector3 KeepInBounds(GameObject obj, Vector3 pos)
    {
        Vector3 item = obj.GetComponent<RectTransform>().rect.size;

        if (pos.x - item.x / 2 < 0)
        {
            pos.x = item.x / 2;
        }
        if (pos.y - item.y / 2 < 0)
        {
            pos.y = item.y / 2;
        }

        if (pos.x > worldDimensions.x - item.x / 2)
        {
            pos.x = worldDimensions.x - item.x / 2;
        }
        if (pos.y > worldDimensions.y - item.y / 2)
        {
            pos.y = worldDimensions.y - item.y / 2;
        }
        return pos;
    }

    public Vector3 GetOffset(GameObject obj)
    {
        Vector3 vec = obj.transform.position;

        Vector3 size = obj.GetComponent<Renderer>().bounds.size;
        // Returns only the odd-size nudges per axis, with the object's z.
        float addX = (size.x % 2 == 0) ? 0 : offset;
        float addY = (size.y % 2 == 0) ? 0 : offset;

        return new Vector3(addX, addY, vec.z);
    }

    /// <summary>
    /// False if any 'if' block not on the Toolbar layer has a children list that is null (its Start
    /// has not run) or empty; with no such blocks the result is true.
    /// </summary>
    public bool readyToPlay
    {
        get
        {
            bool isReady = true;
            List<CodeBlock> codeBlocks = new List<CodeBlock>(Object.FindObjectsOfType<CodeBlock>());
            foreach (CodeBlock cb in codeBlocks)
            {
                if (cb.gameObject.layer != LayerMask.NameToLayer("Toolbar") && cb.tag == "CodeBlockNester")
                {
                    List<CodeBlock> children = cb.GetComponent<CodeBlockNester>().GetChildren();

                    if (children == null)
                    {
                        isReady = false;
                    }
                    if (children != null && children.Count == 0)
                    {
                        isReady = false;
                    }
                }
            }
            return isReady;
        }
    }

    private void initializeStartButtonAndTowerImage()
    {
        // Sizes come from the magic block's rect, scaled by pixelRatios, which Start must set
        // first. The button sits half that height above its anchor, and the tower image 1.2
        // heights right and one height down.
        Vector2 toolbarRectSize = GameObject.Find("CodeBlockMagic").GetComponent<RectTransform>().rect.size;
        Vector2 toolbarSize = Vector2.Scale(toolbarRectSize, this.pixelRatios);
        startButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, toolbarSize.y / 2);
        towerImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(toolbarSize.y * 1.2f, -toolbarSize.y);
    }

    void Start()
    {
        float w = Camera.main.scaledPixelWidth;
        float h = Camera.main.scaledPixelHeight;

        // scaledPixelWidth over pixelWidth, which is 1 unless dynamic resolution shrinks the
        // render size.
        this.pixelRatioX = w / Camera.main.pixelWidth;
        this.pixelRatioY = h / Camera.main.pixelHeight;

        // Converts canvas units to screen pixels: a 1080-pixel-high camera over a 540-unit canvas
        // gives 2. CodeBlock multiplies rect sizes by this.
        this.ratio = Camera.main.pixelHeight / this.canvas.GetComponent<RectTransform>().rect.size.y;

        this.pixelRatios = new Vector2(pixelRatioX, pixelRatioY);

        worldDimensions = Vector2.Scale(new Vector2(w, h), this.pixelRatios);

        this.nextCodeBlockX = 0.0f;
        // Block placement starts at the top-left of the world.
        this.nextCodeBlockY = this.worldDimensions.y;

        this.initializeStartButtonAndTowerImage();

        Debug.Log("=====SETUP=====");
        Debug.Log("World dimensions: " + this.worldDimensions);
        Debug.Log("nextCodeBlockY (initial): " + this.nextCodeBlockY);
        Debug.Log("=====DRAGDROP=====");
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    public void init()
    {
        // Uses the canvas rect size in canvas units, rather than the pixel-based size that Start
        // computes.
        this.worldDimensions = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.size;
        this.nextCodeBlockX = 0.0f;
        this.nextCodeBlockY = this.worldDimensions.y;
    }

}
