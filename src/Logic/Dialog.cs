/*
 * Holds a dialog graph of nodes keyed by id, with start and end ids, loads it from JSON in
 * Resources or on disk, and saves it as indented JSON. DialogProcessor walks the graph through
 * GetNode, and the end id marks a stop that need not name a node, as in CreateDummy.
 * PatchShowingCheck rewrites answer conditions and actions in place on a loaded dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Logic
{
    public sealed class Dialog
    {
        [JsonProperty("nodes")]
        private Dictionary<string, Node> nodes;
        [JsonProperty("start_id")]
        public string startNodeId = DefaultStartNodeId;
        [JsonProperty("end_id")]
        public string endNodeId = DefaultEndNodeId;

        const string DefaultStartNodeId = "start";
        const string DefaultEndNodeId = "end";

        public Dialog()
        {
        }

        public Node GetNode(string nodeId)
        {
            if (nodes.ContainsKey(nodeId))
            {
                return nodes[nodeId];
            }
            return null;
        }

        /// <summary>
        /// Each answer condition whose valueA is showed gets a key unique to that answer, built as
        /// unicalId_nodeKey_answerIndex, and the answer gains a set action on that key with value
        /// 1. For unicalId rabbit, node start and answer 1 the key is rabbit_start_1. Rewritten
        /// conditions no longer match showed, so a repeat call leaves them alone; every node must
        /// have a non-null answers array.
        /// </summary>
        public void PatchShowingCheck(string unicalId)
        {
            foreach (var node in nodes)
            {
                for (var index = 0; index < node.Value.answers.Length; index++)
                {
                    var conditions = node.Value.answers[index].conditions;
                    if (conditions != null)
                    {
                        foreach (var condition in conditions)
                        {
                            if (condition.valueA == "showed")
                            {
                                var id = string.Format("{0}_{1}_{2}", unicalId, node.Key, index.ToString());
                                condition.valueA = id;
                                if (node.Value.answers[index].actions == null)
                                {
                                    // Created on demand because an answer without actions may hold
                                    // a null list.
                                    node.Value.answers[index].actions = new ActionList();
                                }
                                node.Value.answers[index].actions.Add(new Action(Action.Type.set, id, 1));
                            }                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two-node sample where start and second link to each other and both offer a way to end.
        /// </summary>
        public static Dialog CreateDummy()
        {
            return new Dialog()
            {
                nodes = new Dictionary<string, Node>()
                {
                    { DefaultStartNodeId, new Node("Hi there! I'm rabbit",
                            new Answer[] {new Answer("How are you?", "second"), new Answer("Bye", DefaultEndNodeId) },
                            new ActionList { new Action(Action.Type.set, "dummy", "5")}
                        )
                    },
                    { "second",  new Node("I m fine", new Answer[] {new Answer("Thats your name?", DefaultStartNodeId), new Answer("Bye", DefaultEndNodeId) },null) }
                }
            };
        }

        public static Dialog LoadFromResources(string path)
        {
            // Resources paths are relative to a Resources folder and omit the file extension.
            var dialogAsset = Resources.Load<TextAsset>(path);
            if (dialogAsset == null)
            {
                Debug.LogError("No quest named " + path + " in resources");
                return null;
            }
            var dialog = JsonConvert.DeserializeObject<Dialog>(dialogAsset.text);
            return dialog;
        }

        public void Save(string path)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.Formatting = Formatting.Indented;
            settings.NullValueHandling = NullValueHandling.Ignore;
            // Unset fields, such as a node's null actions, are left out of the file.
            File.WriteAllText(path, JsonConvert.SerializeObject(this, settings));
        }

        public static Dialog Load(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Path of dialog json not found");
                return null;
            }
            var dialog = JsonConvert.DeserializeObject<Dialog>(File.ReadAllText(path));
            return dialog;
        }
    }
}
