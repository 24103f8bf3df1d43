/*
 * One dialog step: its text, the answers offered, actions run on entry, and a flag that makes
 * DialogProcessor leave it at once. Fields map to JSON keys, with actions stored in the
 * ActionListConverter format.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Logic
{
    public sealed class Node
    {
        [JsonProperty("text")]
        public string text;
        [JsonProperty("answers")]
        public Answer[] answers;
        [JsonProperty("actions"), JsonConverter(typeof(ActionListConverter))]
        public ActionList actions;
        [JsonProperty("auto")]
        public bool isAutoSwitch;

        public bool IsAutoSwitch { get { return isAutoSwitch; } }

        public Node(string nodeText = null, Answer[] nodeAnswers = null, ActionList nodeActions = null)
        {
            text = nodeText;
            answers = nodeAnswers;
            actions = nodeActions;
        }

        internal void ProcessActions(Container container)
        {
            if (actions != null)
            {
                // Actions run in list order against the shared container; null entries are
                // skipped.
                foreach (var action in actions)
                {
                    if (action != null)
                    {
                        action.Process(container);
                    }
                }
            }
        }

        internal List<Answer> GetAvailableAnswers(Container container)
        {
            var result = new List<Answer>();
            // Keeps answers whose conditions hold, in their original order, which decides the
            // auto-switch target; answers must be non-null here.
            foreach (var answer in answers)
            {
                if (answer.IsConditionsValid(container))
                {
                    result.Add(answer);
                }
            }
            return result;
        }
    }
}
