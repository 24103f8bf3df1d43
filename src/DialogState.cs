/*
 * Drives a dialog screen. InitQuest loads a quest from Resources, wraps it in a DialogProcessor,
 * and draws the current node's question plus up to four available answers. Keys in Update move a
 * highlight across the answer slots and pass the chosen Answer to the processor, which then either
 * ends the quest through PlayerData.EndQuest or gives a next node to redraw. Bracketed tags in
 * shown text are filled from the quest's text variables first and from the player Container
 * second. The highlight index is kept between nodes and is clamped again each time a node is
 * drawn.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Logic;
using UnityEngine;

public class DialogState : State
{
    [SerializeField]
    private PixelFontMesh questionLabel;
    [SerializeField]
    private PixelFontMesh[] answerLabel = new PixelFontMesh[maxSize];

    [SerializeField]
    private Answer[] answers = new Answer[maxSize];
    public const int maxSize = 4;

    [SerializeField]
    private DialogProcessor dialog;
    [SerializeField]
    private Container container;

    [SerializeField]
    private Color activeAnswerColor = Color.white;
    [SerializeField]
    private Color inactiveAnswerColor = Color.gray;

    /// <summary>
    /// Kept across nodes, so after choosing slot 3, a next node with two answers clamps it to slot
    /// 1.
    /// </summary>
    private int currentSelectorId = 0;
    private int maxNodeSize = maxSize;
    private Dictionary<string, string> texts;

    internal void InitQuest(string questName, Container container, Dictionary<string, string> textVariables = null)
    {
        // The asset is read from Configs/<questName> under a Resources folder. container["id"]
        // must already be set, as PlayerData.StartQuest does before calling here, and becomes a
        // "u"-prefixed string: id 70003 gives "u70003".
        Dialog quest = Dialog.LoadFromResources("Configs/" + questName);
        quest.PatchShowingCheck("u" + container["id"].ToString());
        // These are assigned before the first SetDialogNode call because ReplaceTagValues reads
        // both of them.
        this.container = container;
        this.texts = textVariables;

        dialog = new DialogProcessor(quest, container);
        SetDialogNode(dialog.CurrentNode);
        // Starts the highlight at the first slot for each new quest.
        SetSelectorPosition(0);
    }

    private void SetDialogNode(Node currentNode)
    {
        // With no node, the question label shows the processor's current id and all four answer
        // labels are blanked.
        if (currentNode == null)
        {
            questionLabel.Text = "Empty node: " + dialog.CurrentNodeId;
            foreach (var item in answerLabel)
            {
                item.Text = string.Empty;
            }
            return;
        }

        questionLabel.Text = ReplaceTagValues(currentNode.text, container);
        // Only answers whose conditions pass for this container are offered, and their order
        // decides which slot each one takes.
        List<Answer> answers = currentNode.GetAvailableAnswers(container);
        // maxNodeSize limits selector clamping; with zero available answers it becomes 0 and the
        // selector stays on the empty first slot.
        maxNodeSize = answers.Count;
        // All four slots are rewritten so that labels from a longer previous node don't remain on
        // screen.
        for (int i = 0; i < maxSize; i++)
        {
            if (i < answers.Count)
            {
                answerLabel[i].Text = ReplaceTagValues(answers[i].text, container);
                this.answers[i] = answers[i];
            }
            else
            {
                answerLabel[i].Text = string.Empty;
                this.answers[i] = null;
            }
        }

        // Clamps the kept index to the new answer count and recolors the labels.
        SetSelectorPosition(currentSelectorId);
    }

    private string ReplaceTagValues(string inputText, Container container)
    {
        if (string.IsNullOrEmpty(inputText))
        {
            return string.Empty;
        }

        // The lazy pattern takes the shortest bracket pair, so "[a] and [b]" yields the tags a and
        // b rather than one tag spanning both.
        MatchCollection matches = Regex.Matches(inputText, @"\[(.*?)\]");
        if (matches.Count > 0)
        {
            string outputString = inputText;
            foreach (Match match in matches)
            {
                var arg = match.Groups[1].ToString();
                string replaceTag = string.Format("[{0}]", arg);
                // A text variable wins over a container value of the same name. For "Fuel: [fuel]"
                // with no text variable and container fuel 3, the result is "Fuel: 3".
                if (this.texts != null && this.texts.ContainsKey(arg))
                {
                    outputString = outputString.Replace(replaceTag, this.texts[arg]);
                }
                else
                {
                    outputString = outputString.Replace(replaceTag, container[arg].ToString());
                }
            }
            return outputString;
        }

        return inputText;
    }

    private void SelectCurrentAnswer()
    {
        // The answer slot is null when a node has no answers; then there is nothing to choose.
        if (answers[currentSelectorId] == null)
        {
            return;
        }
        // The processor applies the answer and moves on before the end check below.
        dialog.SelectAnswer(answers[currentSelectorId]);
        if (dialog.IsDialogEnded())
        {
            PlayerData.EndQuest();
        }
        else
        {
            SetDialogNode(dialog.CurrentNode);
        }
    }

    private void SetSelectorPosition(int id)
    {
        currentSelectorId = id;
        // With three answers, a request for -1 gives 0 and a request for 5 gives 2.
        currentSelectorId = Mathf.Clamp(currentSelectorId, 0, Mathf.Max(maxNodeSize - 1, 0));

        for (int i = 0; i < maxSize; i++)
        {
            bool enabled = i == currentSelectorId;
            // Only the selected slot gets the active color, and empty slots are recolored too.
            answerLabel[i].SetColor(enabled ? activeAnswerColor : inactiveAnswerColor);
        }
    }
    
    void Update()
    {
        // W and the up arrow move toward slot 0, while S and the down arrow move away from it.
        // Each check is independent, so every key pressed in one frame applies.
        if (Input.GetKeyDown(KeyCode.W))
        {
            SetSelectorPosition(currentSelectorId - 1);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            SetSelectorPosition(currentSelectorId + 1);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            SetSelectorPosition(currentSelectorId - 1);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            SetSelectorPosition(currentSelectorId + 1);
        }

        // D, the right arrow, Z and Space all confirm the highlighted answer.
        if (Input.GetKeyDown(KeyCode.D))
        {
            SelectCurrentAnswer();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            SelectCurrentAnswer();
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            SelectCurrentAnswer();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SelectCurrentAnswer();
        }
        // F2 switches to the map state and resets the player there.
        if (Input.GetKeyDown(KeyCode.F2))
        {
            State.Show<PixelMapState>().ResetGame();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
