/*
 * A list of Action objects with a compact text form. Actions are written as their short strings
 * joined by semicolons, and read back by splitting on semicolons and parsing each piece.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Logic
{
    public sealed class ActionList : List<Action>
    {
        private const string Delimeter = ";";
        public ActionList()
        {
        }

        /// <summary>
        /// Null actions and empty strings are skipped, so two actions give "fuel -= 1;crew ++" and
        /// an empty list gives an empty string.
        /// </summary>
        internal string SerializeCompact()
        {
            if(this.Count > 0)
            {
                var actions = new List<string>();
                foreach (var action in this)
                {
                    if (action != null)
                    {
                        var tmp = action.ToCompactString();
                        if(!string.IsNullOrEmpty(tmp))
                        {
                            actions.Add(tmp);
                        }
                    }
                }

                return String.Join(Delimeter, actions.ToArray());
            }

            return string.Empty;
        }

        /// <summary>
        /// Pieces that don't parse are dropped. If none parse, the result is null rather than an
        /// empty list.
        /// </summary>
        internal static ActionList DeserializeCompact(string jsonString)
        {
            var actionList = new ActionList();

            var actionStrings = jsonString.Split(new string[]{ Delimeter }, StringSplitOptions.None);
            foreach (var actionString in actionStrings)
            {
                var action = Action.ParseFromCompactString(actionString);
                if(action != null)
                {
                    actionList.Add(action);
                }
            }

            if(actionList.Count == 0)
            {
                return null;
            }

            return actionList;
        }
    }
}
