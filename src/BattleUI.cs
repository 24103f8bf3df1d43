/*
 * Battle screen UI: the next-phase handler switches to the planet state, and the other two methods
 * toggle the next-phase button's visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUI : UILayer
{
    [SerializeField]
    private Button nextPhaseButton;

    public void OnNextPhase()
    {
        State.Show<PlanetState>();
    }

    public void HideNext()
    {
        nextPhaseButton.gameObject.SetActive(false);
    }

    public void ShowNext()
    {
        nextPhaseButton.gameObject.SetActive(true);
    }
}
