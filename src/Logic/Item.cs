/*
 * Defines Item, a pair of an id and an integer value, and Action, one change to a named Container
 * entry. An action's operand is an integer literal or the name of another entry. Process applies
 * the action. ToCompactString and ParseFromCompactString turn actions into and out of short texts
 * such as "fuel -= 1", which ActionList joins with semicolons.
 */
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Logic
{
    [Serializable]
    public sealed class Item
    {
        [JsonProperty("id")]
        public string id;

        [JsonProperty("val")]
        public int value;

        public Item(string itemId, int itemValue = 0)
        {
            id = itemId;
            value = itemValue;
        }
    }

    public sealed class Action
    {
        public enum Type
        {
            set,
            add,
            sub,
            inc,
            dec,
            mult,
            div
        }

        [JsonProperty("item")]
        public string item;

        [JsonProperty("value")]
        public string value;

        [JsonProperty("action")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Action.Type operation;

        public Action() { }

        public Action(Action.Type operation, string item, string value = "")
        {
            this.operation = operation;
            this.item = item;
            this.value = value;
        }

        public Action(Action.Type operation, string item, int value)
        {
            this.operation = operation;
            this.item = item;
            this.value = value.ToString();
        }

        public void Process(Container container)
        {
            // Example: add with item "fuel" and value "crew", where fuel is 2 and crew is 3, sets
            // fuel to 5. A literal "4" would be used as 4 directly.
            var numValue = 0;
            if (!int.TryParse(value, out numValue))
            {
                numValue = container[value];
            }

            switch (operation)
            {
                case Type.set:
                    container[item] = numValue;
                    break;
                case Type.add:
                    container[item] = container[item] + numValue;
                    break;
                case Type.sub:
                    container[item] = container[item] - numValue;
                    break;
                // inc and dec step by one and don't use the operand.
                case Type.inc:
                    container[item] = container[item] + 1;
                    break;
                case Type.dec:
                    container[item] = container[item] - 1;
                    break;
                case Type.mult:
                    container[item] = container[item] * numValue;
                    break;
                // Integer division truncates toward zero: 7 /= 2 leaves 3, and -7 /= 2 leaves -3.
                case Type.div:
                    container[item] = container[item] / numValue;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        internal string ToCompactString()
        {
            switch (operation)
            {
                case Type.set:
                    return string.Format("{0} = {1}", item, value);
                case Type.add:
                    return string.Format("{0} += {1}", item, value);
                case Type.sub:
                    return string.Format("{0} -= {1}", item, value);
                case Type.inc:
                    // inc and dec are written without an operand, so parsing "fuel ++" yields an
                    // empty one.
                    return string.Format("{0} ++", item);
                case Type.dec:
                    return string.Format("{0} --", item);
                case Type.mult:
                    return string.Format("{0} *= {1}", item, value);
                case Type.div:
                    return string.Format("{0} /= {1}", item, value);
                default:
                    throw new NotImplementedException();
            }
        }

        internal static Action ParseFromCompactString(string actionString)
        {
            var stricted = actionString.Replace(" ", string.Empty);
            Action action = null;

            // Compound operators are tried before "=" because all of them except "++" and "--"
            // contain "=". Otherwise "fuel+=1" would become a set of "fuel+" to "1". "-=" comes
            // before "--", so "a-=-1" subtracts -1.
            if (TryParseAction(stricted, "+=", Type.add, out action))
            {
                return action;
            }
            if (TryParseAction(stricted, "-=", Type.sub, out action))
            {
                return action;
            }
            if (TryParseAction(stricted, "++", Type.inc, out action))
            {
                return action;
            }
            if (TryParseAction(stricted, "--", Type.dec, out action))
            {
                return action;
            }
            if (TryParseAction(stricted, "*=", Type.mult, out action))
            {
                return action;
            }
            if (TryParseAction(stricted, "/=", Type.div, out action))
            {
                return action;
            }
            if (TryParseAction(stricted, "=", Type.set, out action))
            {
                return action;
            }

            // Text without any known operator gives null, which ActionList drops.
            return null;
        }

        private static bool TryParseAction(string stricted, string actionString, Type actionType, out Action action)
        {
            action = null;
            if (stricted.Contains(actionString))
            {
                // Only the first two pieces are kept, so "a+=1+=2" adds "1" to a.
                var splited = stricted.Split(new string[] { actionString }, StringSplitOptions.None);
                var leftItem = splited[0];
                var rightItem = string.Empty;
                if (splited.Length > 1)
                {
                    rightItem = splited[1];
                }
                if(splited.Length >= 2)
                {
                    action = new Logic.Action(actionType, leftItem, rightItem);
                    return true;
                }
            }

            return false;
        }
    }
}
