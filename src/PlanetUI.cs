/*
 * Planet screen UI whose button handler returns to the adventure map state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetUI : UILayer
{
    public void OnMoveToMapButton()
    {
        State.Show<AdventureState>();
    }
}
