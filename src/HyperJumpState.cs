/*
 * Plays a timed star-field scroll after a flight, then hands control to the stored quest.
 * OnStateShow arms the timer from jumpTime, and the field shifts each frame until the timer runs
 * out. After that, PlayerData.ShowQuest starts the quest chosen before the jump.
 */
using UnityEngine;

public class HyperJumpState : State
{
    [SerializeField]
    private float jumpTime = 1.0f;
    [SerializeField]
    private Transform starField;
    [SerializeField]
    private int fieldSize = 160;
    [SerializeField]
    private float fieldPerSecond = 3.0f;

    private float timer;
    private float fieldShift = 0.0f;

    protected override void OnStateShow()
    {
        this.timer = jumpTime;
    }

    // Update is called once per frame
    void Update()
    {
        if(timer > 0.0f)
        {
            timer -= Time.deltaTime;
            fieldShift += fieldPerSecond * Time.deltaTime;
            // Keeps fieldShift in [0,1) so the offset wraps every fieldSize pixels. At 3 per
            // second, a 0.1 s frame adds 0.3, giving x = round(-0.3 * 160) = -48.
            fieldShift -= Mathf.Floor(fieldShift);
            starField.localPosition = new Vector3(Mathf.Round(-fieldShift * fieldSize), 0.0f, 0.0f);
        }
        else
        {
            PlayerData.ShowQuest();
        }
    }
}
