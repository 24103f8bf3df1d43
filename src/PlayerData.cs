/*
 * Holds the current player in a static instance and stores it as indented JSON in save.json under
 * the persistent data path. LoadPlayer restores the save or builds a new player from the StarMap
 * start settings. StartQuest opens a quest at once, while FlyToQuest first spends one fuel and
 * shows a hyperjump. EndQuest clears the quest and returns to the map. Before each dialog,
 * SetDialogConsts writes the position into the Container for the dialog to read.
 */
using Logic;
using map;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PlayerData
{
    protected static PlayerData instance = null;

    private static string savePath = Application.persistentDataPath + "/save.json";

    /// <summary>
    /// This field is private and not marked for JSON, so Newtonsoft skips it and text variables are
    /// not kept in the save.
    /// </summary>
    private Dictionary<string, string> textParams;

    public const string CREW = "crew";
    public const string FUEL = "fuel";

    [JsonProperty("pos")]
    public Coord Position { get; set; }

    [JsonProperty("quest")]
    public string QuestId { get; private set; }

    [JsonProperty("items")]
    public Container Container { get; private set; }

    [JsonProperty("start_quest")]
    public bool StartQuestShowed { get; set; }

    [JsonProperty("lose_quest")]
    public string LostQuestId { get; set; }

    public static PlayerData Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Newtonsoft uses this parameterless constructor when loading, then overwrites the defaults
    /// with the saved values. LostQuestId stays null unless the save contains it.
    /// </summary>
    public PlayerData()
    {
        Position = new Coord();
        Container = new Container();
        QuestId = string.Empty;
        StartQuestShowed = false;
    }

    public PlayerData(map.StarMap startConfigs)
    {
        Position = startConfigs.startPosition;
        LostQuestId = startConfigs.loseQuestId;
        Container = new Container();
        Container.SetItems(startConfigs.startParams);
        QuestId = string.Empty;
        StartQuestShowed = false;
    }

    public static void LoadPlayer(map.StarMap startConfigs)
    {
        // Returns null when no save exists or it can't be read, so a new player starts.
        instance = Load();
        if(instance == null)
        {
            instance = new PlayerData(startConfigs);
        }
    }

    public static void CreateNewPlayer(map.StarMap startConfigs)
    {
        instance = new PlayerData(startConfigs);
    }

    public static PlayerData Load()
    {
        if(File.Exists(savePath))
        {
            try
            {
                // Only JSON errors become null here. Other read failures reach the caller.
                return JsonConvert.DeserializeObject<PlayerData>(File.ReadAllText(savePath));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        return null;
    }

    public void Save()
    {
        JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
        };

        File.WriteAllText(savePath, JsonConvert.SerializeObject(this, settings));
    }

    internal void StartQuest(string questId)
    {
        QuestId = questId;
        SetDialogConsts(Container);
        State.Show<DialogState>().InitQuest(QuestId, Container, textParams);
    }

    internal void FlyToQuest(MapPoint point)
    {
        Instance.Position = point.position;
        Instance.QuestId = point.questId;

        // Fuel is taken before the check. With 1, it becomes 0 and the jump still happens. With 0,
        // it becomes -1 and the lose quest starts instead, at the new position.
        Instance.Container[FUEL]--;
        // проверить осталось ли горючее - тогда лететь дальше
        // если не осталось - запустить другой квест.
        if (Instance.Container[FUEL] >= 0)
        {
            State.Show<HyperJumpState>();
        }
        else
        {
            StartQuest(LostQuestId);
        }
    }

    internal static void ShowQuest()
    {
        // Starts the quest id stored by FlyToQuest. HyperJumpState calls this when its timer runs
        // out.
        Instance.StartQuest(Instance.QuestId);
    }

    private void SetDialogConsts(Container container)
    {
        container["coord_x"] = Position.x;
        container["coord_y"] = Position.y;
        // Packs the position into one number, x + 10000y, so (3, 7) gives 70003.
        container["id"] = Position.x + Position.y * 10000;
    }

    internal static void EndQuest()
    {
        Instance.QuestId = string.Empty;
        State.Show<PixelMapState>();
    }

    internal void SetTexts(Dictionary<string, string> textVariables)
    {
        this.textParams = textVariables;
    }
}
