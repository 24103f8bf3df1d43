/*
 * Describes the whole star map loaded from JSON: the player's start cell, the ids of the ship,
 * opening and lose quests, the points, and two sets of integer params. LoadFromResources reads a
 * TextAsset from a Resources folder and deserializes it. Save writes the same shape back as
 * indented JSON without null entries.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace map
{
    [Serializable]
    public class StarMap
    {
        public const string DefaultPath = "Configs/map";

        [JsonProperty("start_point")]
        public Coord startPosition;

        [JsonProperty("ship_quest")]
        public string shipQuestId;
        
        [JsonProperty("start_quest")]
        public string startQuestId;
        
        [JsonProperty("fail_quest")]
        public string loseQuestId;

        [JsonProperty("points")]
        public MapPoint[] points;

        /// <summary>
        /// Both dictionaries start empty, so a map file without these keys still gives non-null
        /// collections.
        /// </summary>
        [JsonProperty("start_params")]
        internal Dictionary<string, int> startParams = new Dictionary<string, int>();

        [JsonProperty("default_planet_params")]
        internal Dictionary<string, int> defaultPlanetParams = new Dictionary<string, int>();

        public static StarMap LoadFromResources(string path = DefaultPath)
        {
            TextAsset textAsset = Resources.Load<TextAsset>(path);
            StarMap startConfigs = JsonConvert.DeserializeObject<StarMap>(textAsset.text);

            return startConfigs;
        }

        public void Save(string path)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
            };

            File.WriteAllText(path, JsonConvert.SerializeObject(this, settings));
        }

        /// <summary>
        /// A five-point sample: the corners of a 10 by 10 square, plus a centre point at the start
        /// position (5, 5).
        /// </summary>
        private static StarMap GenerateDummy()
        {
            return new StarMap()
            {
                startPosition = new Coord(5, 5),
                points = new MapPoint[]
                {
                    new MapPoint(0, 0, "star_0", "quest"),
                    new MapPoint(10, 0, "star_1", "quest"),
                    new MapPoint(0, 10, "star_2", "quest"),
                    new MapPoint(10, 10, "star_3", "quest"),
                    new MapPoint(5, 5, "star_3", "quest", "Start point"),
                }
            };
        }
    }
}
