/*
 * Steps through a Dialog: it enters the start node, runs each entered node's actions on a shared
 * Container, and moves along chosen answers until the end id. Auto-switch nodes are left at once
 * through their first available answer, so construction or a single SelectAnswer call can pass
 * through several nodes.
 */
using UnityEngine;

namespace Logic
{
    public sealed class DialogProcessor
    {
        public string CurrentNodeId { get; private set; }
        private Dialog currentDialog;
        private Container itemContainer;

        public DialogProcessor(Dialog dialog, Container container = null)
        {
            currentDialog = dialog;
            // Without a container a fresh empty one is used, so actions and conditions share
            // values only within this processor.
            itemContainer = container ?? new Container();
            CurrentNodeId = currentDialog.startNodeId;
            CurrentNode.ProcessActions(itemContainer);
            if (CurrentNode.IsAutoSwitch == true)
            {
                SelectAutoSwitch();
            }
        }

        public Node CurrentNode
        {
            get
            {
                // Looked up on every access, so it follows CurrentNodeId and is null for an id
                // that names no node.
                return currentDialog.GetNode(CurrentNodeId);
            }
        }

        public void SelectAnswer(Answer answer)
        {
            if (CurrentNode == null)
            {
                Debug.LogError("current node is empty");
                return;
            }
            answer.ProcessActions(itemContainer);
            CurrentNodeId = answer.nextNodeId;
            // Returns before any lookup, so the end id need not be a node and no end-node actions
            // run.
            if (CurrentNodeId == currentDialog.endNodeId)
            {
                return;
            }
            CurrentNode.ProcessActions(itemContainer);
            if (CurrentNode.IsAutoSwitch == true)
            {
                SelectAutoSwitch();
            }
        }

        private void SelectAutoSwitch()
        {
            // Answers keep their declared order, so the first whose conditions hold is followed,
            // recursing while the next node is also auto-switch.
            var nextAnswers = CurrentNode.GetAvailableAnswers(itemContainer);
            //we have first answer as right next answer
            SelectAnswer(nextAnswers[0]);
        }

        public bool IsDialogEnded()
        {
            return CurrentNodeId == currentDialog.endNodeId;
        }
    }
}
