/*
 * Compares two operands for dialog conditions and converts the comparison to and from a short text
 * form. Each operand is an integer literal or, if it doesn't parse, a name looked up in the
 * Container. ToCompactString writes forms such as "fuel >= 2" or "have key".
 * ParseFromCompactString strips spaces and tries the operators in a fixed order, so longer
 * operators are found before their one-character prefixes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Logic
{
    public class Condition
    {
        /// <summary>
        /// These lower-case names are what StringEnumConverter reads and writes under the
        /// "condition" key. IsValid checks emore as &gt;= and eless as &lt;=.
        /// </summary>
        public enum Type
        {
            have,
            equal,
            more,
            emore,
            less,
            eless,
            nonequal,
        }

        [JsonProperty("valueA")]
        public string valueA;
        [JsonProperty("valueB")]
        public string valueB;
        [JsonProperty("condition")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Condition.Type condition;

        private const string HaveTag = "have";

        public Condition() { }

        public Condition(string itemA, Condition.Type condition, string itemB = "")
        {
            this.condition = condition;
            this.valueA = itemA;
            this.valueB = itemB;
        }

        public bool IsValid(Container container)
        {
            // Example: valueA "fuel" with container fuel 3 and valueB "2" under more gives 3 > 2,
            // which is true.
            var valueANum = 0;
            if (!int.TryParse(valueA, out valueANum))
            {
                valueANum = container[valueA];
            }

            var valueBNum = 0;
            if (!int.TryParse(valueB, out valueBNum))
            {
                valueBNum = container[valueB];
            }

            switch (condition)
            {
                // have only tests that the first operand is positive.
                case Type.have:
                    return (valueANum > 0);
                case Type.equal:
                    return (valueANum == valueBNum);
                case Type.nonequal:
                    return (valueANum != valueBNum);
                case Type.more:
                    return (valueANum > valueBNum);
                case Type.less:
                    return (valueANum < valueBNum);
                case Type.emore:
                    return (valueANum >= valueBNum);
                case Type.eless:
                    return (valueANum <= valueBNum);
                default:
                    throw new System.NotImplementedException();
            }
        }

        public string ToCompactString()
        {
            // Spaces around operators are only for reading. ParseFromCompactString removes every
            // space, so each form reads back as the same condition.
            switch (condition)
            {
                case Type.have:
                    return string.Format("{0} {1}", HaveTag, valueA);
                case Type.equal:
                    return string.Format("{0} == {1}", valueA, valueB);
                case Type.nonequal:
                    return string.Format("{0} != {1}", valueA, valueB);
                case Type.more:
                    return string.Format("{0} > {1}", valueA, valueB);
                case Type.emore:
                    return string.Format("{0} >= {1}", valueA, valueB);
                case Type.less:
                    return string.Format("{0} < {1}", valueA, valueB);
                case Type.eless:
                    return string.Format("{0} <= {1}", valueA, valueB);
                default:
                    throw new System.NotImplementedException();
            }
        }

        public static Condition ParseFromCompactString(string value)
        {
            var stricted = value.Replace(" ", string.Empty);
            // A have-condition starts with the tag and holds no comparison, so an item name may
            // contain "have".
            if (stricted.StartsWith(HaveTag) && stricted.IndexOfAny(new[] { '=', '<', '>' }) < 0)
            {
                var splited = stricted.Split(new string[] { HaveTag }, 2, System.StringSplitOptions.None);
                if (splited.Length >= 2)
                {
                    // "have key" is stripped to "havekey" and split once on "have" into "" and
                    // "key", so valueA becomes "key".
                    return new Logic.Condition(splited[1], Type.have);
                }
            }

            Condition condition = null;

            // Order matters here. "<>" and "!=" are tried before the single-character tests, ">="
            // before ">", "<=" before "<", and "==" before "=". Otherwise "a>=2" would split on
            // ">" into "a" and "=2", and "a<>b" into "a<" and "b".
            if (TryParseCondition(stricted, "<>", Type.nonequal, out condition))
            {
                return condition;
            }

            if (TryParseCondition(stricted, "!=", Type.nonequal, out condition))
            {
                return condition;
            }

            if (TryParseCondition(stricted, ">=", Type.emore, out condition))
            {
                return condition;
            }

            if (TryParseCondition(stricted, ">", Type.more, out condition))
            {
                return condition;
            }

            if (TryParseCondition(stricted, "<=", Type.eless, out condition))
            {
                return condition;
            }

            if (TryParseCondition(stricted, "<", Type.less, out condition))
            {
                return condition;
            }

            if (TryParseCondition(stricted, "==", Type.equal, out condition))
            {
                return condition;
            }

            if (TryParseCondition(stricted, "=", Type.equal, out condition))
            {
                return condition;
            }

            // Text with no known operator and no have form yields null.
            return null;
        }

        private static bool TryParseCondition(string stricted, string conditionString, Type conditionType, out Condition condition)
        {
            condition = null;
            if (stricted.Contains(conditionString))
            {
                // Only the first two pieces are used, so "a<b<c" becomes a < b and the rest is
                // ignored.
                var splited = stricted.Split(new string[] { conditionString }, System.StringSplitOptions.None);
                if (splited.Length >= 2)
                {
                    condition = new Logic.Condition(splited[0], conditionType, splited[1]);
                    return true;
                }
            }

            return false;
        }
    }

}
