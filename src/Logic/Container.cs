/*
 * Keeps integer counts under string ids in a list that Unity and Json.NET serialize, with the
 * indexer forwarding to GetItem and SetItem. Both scan the list and act on the first matching id.
 * Unknown ids read as 0, and writing one appends it.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace Logic
{
    [System.Serializable]
    public class Container
    {
        /// <summary>
        /// GetItem answers this id with a random number, so a count stored under it is never read
        /// back.
        /// </summary>
        private const string randomId = "random";

        [SerializeField]
        [JsonProperty("items_list")]
        private List<Item> items = new List<Item>();

        public Container()
        {

        }

        public int this[string itemId]
        {
            get
            {
                return GetItem(itemId);
            }

            set
            {
                SetItem(itemId, value);
            }
        }

        /// <summary>
        /// A null dictionary is ignored, and existing ids are overwritten.
        /// </summary>
        public void SetItems(Dictionary<string, int> items)
        {
            if (items != null)
            {
                foreach (KeyValuePair<string, int> p in items)
                {
                    SetItem(p.Key, p.Value);
                }
            }
        }

        public int GetItem(string itemId)
        {
            // Null ids are not caught here and fall through to the scan.
            if (itemId == string.Empty)
            {
                return 0;
            }

            if (itemId == randomId)
            {
                // The integer overload excludes the upper bound, giving 0 to 99.
                return Random.Range(0, 100);
            }

            foreach (Item i in items)
            {
                if (i.id == itemId)
                {
                    return i.value;
                }
            }

            return 0;
        }

        public void SetItem(string itemId, int count = 0)
        {
            foreach (Item i in items)
            {
                if (i.id == itemId)
                {
                    // Setting 0 keeps the entry rather than removing it.
                    i.value = count;
                    return;
                }
            }

            items.Add(new Item(itemId, count));
        }
    }
}
