/*
 * Planet state that opens the planet UI when shown.
 */
using UnityEngine;

public class PlanetState : State
{
    protected override void OnStateShow()
    {
        UILayer.Show<PlanetUI>();
    }
}
