using System;
using Newtonsoft.Json;

namespace Logic
{
    /// <summary>
    /// Converter for ActionList. Compacted save format.
    /// </summary>
    public class ActionListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(ActionList).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The value is stored as one JSON string, not an array. An empty list is written as ""
            // and reads back as null.
            return ActionList.DeserializeCompact(serializer.Deserialize<string>(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, (value as ActionList).SerializeCompact());
        }
    }
}
