/*
 * Shows the star map as a grid of 8-pixel cells, moves a selection cursor with the keyboard, and
 * starts quests from it. Init loads the StarMap, places one sprite per point under rootTransform,
 * loads the player, and then runs OnStateShow, which recentres the view on the player and saves.
 * Selecting the player's own cell starts that point's quest. The cell up and to the left of the
 * player starts the ship quest, and any other point with a quest costs fuel through
 * PlayerData.FlyToQuest. The cursor stays inside a window around the player.
 */
using Logic;
using UnityEngine;


public class PixelMapState : State
{
    [SerializeField]
    private Transform rootTransform;
    [SerializeField]
    private Transform heroStarShip;
    [SerializeField]
    private Transform selector;
    [SerializeField]
    private PixelFontMesh statusText;
    [SerializeField]
    private PixelFontMesh coordText;

    [SerializeField]
    private Sprite[] starsSprites = new Sprite[4];

    [SerializeField]
    private Coord selectorPosition = new Coord(1, 1);

    private const int spriteSize = 8;

    /// <summary>
    /// Extents of the cursor window around the player. MoveSelector turns (10, 9) into x from -10
    /// to +9 and y from -8 to +8 relative to the player.
    /// </summary>
    private Coord fieldSize = new Coord(10, 9);
    
    private map.StarMap map;

    /// <summary>
    /// Seconds between repeats while a key is held. GetKeyDown waits for prevKeyHitTimer to reach
    /// zero before repeating.
    /// </summary>
    private const float keyHitDelay = 0.12f;
    private float prevKeyHitTimer = 0.0f;


    protected override void Init()
    {
        // global:: makes map name the namespace here rather than the field of the same name.
        this.map = global::map.StarMap.LoadFromResources();
        GenerateMap(map);

        // The player must exist before OnStateShow, which reads PlayerData.Instance.
        PlayerData.LoadPlayer(this.map);
        OnStateShow();
    }

    protected override void OnStateShow()
    {
        this.selectorPosition = PlayerData.Instance.Position;
        this.SetPosition(this.selectorPosition);
        // Moving by the default Coord applies the window clamp again and refreshes the cursor
        // sprite and status text.
        MoveSelector(new Coord());

        PlayerData.Instance.Save();
    }

    private void SetPosition(Coord position)
    {
        // Scrolls the root so that the player's cell lands at (4, 4) in the root's parent space.
        // Sprites placed under the root with GetSpritePosition move with it.
        this.rootTransform.localPosition = new Vector3(4, 4) - GetSpritePosition(position);
        this.heroStarShip.localPosition = GetSpritePosition(position);
    }

    private void GenerateMap(map.StarMap map)
    {
        foreach (var point in map.points)
        {
            if (point != null)
            {
                GenerateSprite(point.position, GetSpriteByName(point.spriteId));
            }
        }
    }

    private Sprite GetSpriteByName(string spriteId)
    {
        foreach (var sprite in starsSprites)
        {
            if (sprite != null && sprite.name == spriteId)
            {
                return sprite;
            }
        }

        return null;
    }

    private void GenerateSprite(Coord position, Sprite sprite)
    {
        string name = "object";
        if(sprite != null)
        {
            name = sprite.name;
        }
        SpriteRenderer star = Utils.Create<SpriteRenderer>(rootTransform, GetSpritePosition(position), name);
        star.sprite = sprite;
    }

    public static Vector3 GetSpritePosition(Coord coord)
    {
        // Cell (x, y) maps to (8x + 128, 8y + 128), so (2, 3) gives (144, 152).
        return new Vector3(coord.x, coord.y) * spriteSize + new Vector3(128.0f, 128.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is stored in the save, so the opening quest runs once per player on the first
        // map frame. It runs again after ResetGame creates a new player.
        if(!PlayerData.Instance.StartQuestShowed)
        {
            PlayerData.Instance.StartQuestShowed = true;
            PlayerData.Instance.StartQuest(map.startQuestId);
        }

        if (GetKeyDown(KeyCode.F2))
        {
            ResetGame();
        }

        if (GetKeyDown(KeyCode.W))
        {
            MoveSelector(new Coord(0, 1));
        }
        if (GetKeyDown(KeyCode.S))
        {
            MoveSelector(new Coord(0, -1));
        }

        if (GetKeyDown(KeyCode.A))
        {
            MoveSelector(new Coord(-1, 0));
        }

        if (GetKeyDown(KeyCode.D))
        {
            MoveSelector(new Coord(1, 0));
        }

        if (GetKeyDown(KeyCode.UpArrow))
        {
            MoveSelector(new Coord(0, 1));
        }

        if (GetKeyDown(KeyCode.DownArrow))
        {
            MoveSelector(new Coord(0, -1));
        }

        if (GetKeyDown(KeyCode.LeftArrow))
        {
            MoveSelector(new Coord(-1, 0));
        }

        if (GetKeyDown(KeyCode.RightArrow))
        {
            MoveSelector(new Coord(1, 0));
        }

        if (GetKeyDown(KeyCode.Space))
        {
            SelectCurrent();
        }

        if (GetKeyDown(KeyCode.Z))
        {
            SelectCurrent();
        }

        if (GetKeyDown(KeyCode.X))
        {
            SelectCurrent();
        }

        // The repeat timer runs down after the key checks and stops just below zero, where
        // GetKeyDown allows the next repeat.
        if (this.prevKeyHitTimer >= 0.0f)
        {
            this.prevKeyHitTimer -= Time.deltaTime;
        }

        if (GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// A fresh press always fires and restarts the delay, and a held key fires again only once the
    /// shared timer has reached zero. Because the timer is shared, the first held key that fires in
    /// a frame blocks held repeats of keys checked after it until the delay passes.
    /// </summary>
    private bool GetKeyDown(KeyCode key)
    {
        if (Input.GetKeyDown(key))
        {
            this.prevKeyHitTimer = keyHitDelay;
            return true;
        }
        else if (this.prevKeyHitTimer <= 0.0f)
        {
            if (Input.GetKey(key))
            {
                this.prevKeyHitTimer = keyHitDelay;
                return true;
            }
        }

        return false;
    }

    public void ResetGame()
    {
        // Replaces the player with a new one built from the map's start settings. OnStateShow then
        // saves it over the previous save.
        PlayerData.CreateNewPlayer(this.map);

        OnStateShow();
        Debug.Log("Reset player");
    }

    private void SelectCurrent()
    {
        // On the player's own cell no fuel is spent. Planet defaults and then the point's own
        // params are applied to the Container, and its quest starts directly.
        if (this.selectorPosition == PlayerData.Instance.Position)
        {
            foreach (var point in this.map.points)
            {
                if (this.selectorPosition == point.position)
                {
                    PlayerData.Instance.Container.SetItems(this.map.defaultPlanetParams);
                    PlayerData.Instance.Container.SetItems(point.startParams);
                    PlayerData.Instance.SetTexts(point.textVariables);
                    PlayerData.Instance.StartQuest(point.questId);

                    PlayerData.Instance.Save();
                    break;
                }
            }
        }
        else if(this.selectorPosition == PlayerData.Instance.Position + new Coord(-1, 1))
        {
            PlayerData.Instance.StartQuest(this.map.shipQuestId);
            PlayerData.Instance.Save();
        }
        else
        {
            foreach (var point in this.map.points)
            {
                // Points without a quest are skipped, so selecting such a cell does nothing.
                if (this.selectorPosition == point.position && !string.IsNullOrEmpty(point.questId))
                {
                    PlayerData.Instance.Container.SetItems(this.map.defaultPlanetParams);
                    PlayerData.Instance.Container.SetItems(point.startParams);
                    PlayerData.Instance.SetTexts(point.textVariables);
                    PlayerData.Instance.FlyToQuest(point);

                    PlayerData.Instance.Save();
                    break;
                }
            }
        }
    }

    private void MoveSelector(Coord coord)
    {
        this.selectorPosition += coord;
        // With the player at (5, 5), the cursor is held within x -5..14 and y -3..13.
        if(this.selectorPosition.x < PlayerData.Instance.Position.x - this.fieldSize.x)
        {
            this.selectorPosition.x = PlayerData.Instance.Position.x - this.fieldSize.x;
        }
        if (this.selectorPosition.y < PlayerData.Instance.Position.y - this.fieldSize.y + 1)
        {
            this.selectorPosition.y = PlayerData.Instance.Position.y - this.fieldSize.y + 1;
        }
        if (this.selectorPosition.x >= PlayerData.Instance.Position.x + this.fieldSize.x)
        {
            this.selectorPosition.x = PlayerData.Instance.Position.x + this.fieldSize.x - 1;
        }
        if (this.selectorPosition.y >= PlayerData.Instance.Position.y + this.fieldSize.y)
        {
            this.selectorPosition.y = PlayerData.Instance.Position.y + this.fieldSize.y - 1;
        }

        this.selector.transform.localPosition = GetSpritePosition(this.selectorPosition);

        SetStatusText();
    }

    private void SetStatusText()
    {
        // Coordinates print as two-digit fields, so (3, 7) reads "03:07".
        coordText.SetText($"{this.selectorPosition.x:D2}:{this.selectorPosition.y:D2}");

        // The ship cell is checked first, so its label wins over any map point on the same cell.
        if (this.selectorPosition == PlayerData.Instance.Position + new Coord(-1, 1))
        {
            this.SetText("Твой корабль");
            return;
        }

        foreach (var point in this.map.points)
        {
            if (this.selectorPosition == point.position)
            {
                this.SetText(point.description);
                return;
            }
        }

        this.SetText(string.Empty);
    }

    private void SetText(string text)
    {
        if(this.statusText != null)
        {
            this.statusText.Text = text;
        }
    }
}
