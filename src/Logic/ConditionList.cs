/*
 * Stores a list of conditions as one compact string, joining each condition's compact form with
 * semicolons and rebuilding the list by splitting at them.
 */
using System;
using System.Collections.Generic;

namespace Logic
{
    public sealed class ConditionList : List<Condition>
    {
        const string Delimeter = ";";
        public ConditionList()
        {
        }

        internal string SerializeCompact()
        {
            // Null conditions and empty compact strings are dropped, and an empty list yields an
            // empty string.
            if (this.Count > 0)
            {
                List<string> result = new List<string>();
                foreach (var item in this)
                {
                    if (item != null)
                    {
                        string temp = item.ToCompactString();
                        if (!String.IsNullOrEmpty(temp))
                        {
                            result.Add(temp);
                        }
                    }
                }
                return String.Join(Delimeter, result.ToArray());
            }
            return String.Empty;
        }

        internal static ConditionList DeserializeCompact(string jsonString)
        {
            var result = new ConditionList();
            // StringSplitOptions.None keeps empty pieces, so an empty input gives one empty piece
            // that is still handed to the parser.
            var compacted = jsonString.Split(new []{Delimeter}, StringSplitOptions.None);
            foreach (var item in compacted)
            {
                var condition = Condition.ParseFromCompactString(item);
                if (condition != null)
                {
                    result.Add(condition);
                }
            }
            // A string with no parsable conditions gives null rather than an empty list.
            if (result.Count == 0)
            {
                return null;   
            }
            return result;
        }
    }
}
