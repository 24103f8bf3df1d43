using UnityEngine;

/// <summary>
/// Переходная анимация между приключениями и битвой
/// </summary>
public class ShipFlyState : State
{
    [SerializeField] private float flyTime = 1.5f;
    /// <summary>
    /// Hides all UI and switches to the battle after flyTime seconds.
    /// </summary>
    protected override void OnStateShow()
    {
        UILayer.HideAll();
        Timer.Add(flyTime, () => { Show<BattleState>(); });
    }
}
