/*
 * Json.NET converter that writes a ConditionList as a single JSON string value and reads it back
 * through the list's compact format.
 */
using System;
using Newtonsoft.Json;

namespace Logic
{
    /// <summary>
    /// Converter for ConditionList. Compacted save format.
    /// </summary>
    public class ConditionListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(ConditionList).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Reads the string first; the result is null when no condition parses from it.
            return ConditionList.DeserializeCompact(serializer.Deserialize<string>(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, (value as ConditionList).SerializeCompact());
        }
    }
}
