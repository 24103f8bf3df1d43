/*
 * One star-map cell read from the map JSON: its position, optional quest, sprite name and
 * description, plus the params and text variables applied to the player when the point is
 * selected. The internal dictionaries are still read because they carry JsonProperty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace map
{
    [System.Serializable]
    public class MapPoint
    {
        [JsonProperty("pos")]
        public Coord position;

        [JsonProperty("quest")]
        public string questId;

        [JsonProperty("sprite")]
        public string spriteId;

        [JsonProperty("description")]
        public string description;

        [JsonProperty("params")]
        internal Dictionary<string, int> startParams;

        [JsonProperty("text_vars")]
        internal Dictionary<string, string> textVariables;

        public MapPoint(int x, int y, string sprite, string quest, string pointDescription = null)
        {
            position = new Coord(x, y);
            spriteId = sprite;
            questId = quest;
            description = pointDescription;
        }
    }
}
