/*
 * One selectable dialog answer as read from JSON: its text, the id of the node it leads to, the
 * actions run when it is chosen, and the conditions that decide whether it is offered. Actions and
 * conditions go through custom converters for their list types.
 */
using Newtonsoft.Json;

namespace Logic
{
    public sealed class Answer
    {
        [JsonProperty("text")]
        public string text;

        [JsonProperty("next")]
        public string nextNodeId;

        [JsonProperty("actions")]
        [JsonConverter(typeof(ActionListConverter))]
        public ActionList actions;

        [JsonProperty("conditions")]
        [JsonConverter(typeof(ConditionListConverter))]
        public ConditionList conditions;

        public Answer(string answerText = null, string nextId = null)
        {
            text = answerText;
            nextNodeId = nextId;
        }

        public void ProcessActions(Container container)
        {
            // A missing list means no actions. The rest run in list order, so a later action sees
            // the container changes made by earlier ones.
            if(this.actions != null)
            {
                foreach (var action in this.actions)
                {
                    if(action != null)
                    {
                        action.Process(container);
                    }
                }
            }
        }

        internal bool IsConditionsValid(Container container)
        {
            // Every non-null condition must hold. A null list passes, and the first failing
            // condition ends the check.
            if(this.conditions != null)
            {
                foreach (var condition in this.conditions)
                {
                    if (condition != null && !condition.IsValid(container))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
