/*
 * Sets up a battle when shown: opens the battle UI with its next button hidden, spawns the player
 * ship and two enemy ships, and gives each enemy a hidden set of five resource pickups. Each left
 * click casts a ray from the main camera, collects any floating resource it hits toward the player
 * ship, and passes the ray with a damage of 1 to every enemy, which applies it only if its own
 * colliders are hit. Once no enemy is alive, the next button is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleState : State
{
    [SerializeField]
    private StarShipController[] enemies;
    [SerializeField]
    private StarShipController player;
    private BattleUI battleUI;
    [SerializeField]
    private List<ResourceController> resources = new List<ResourceController>();

    private readonly Quaternion playerRotation = Quaternion.identity;
    private readonly Quaternion enemyRotation = Quaternion.Euler(0, 0, 180);

    private int damage = 1;

    protected override void OnStateShow()
    {
        battleUI = UILayer.Show<BattleUI>();
        battleUI.HideNext();
        StartBattle();
    }

    private void StartBattle()
    {
        var playerConfig = new StarShipConfig(StarShip.Type.hero, 100);
        // The player sits on the left with identity rotation, while enemies on the right are
        // turned 180 degrees about Z.
        player = StarShipController.Load(new StarShip(playerConfig), transform, new Vector3(-3, 1), playerRotation);

        enemies = new StarShipController[2];
        var enemyConfig = new StarShipConfig(StarShip.Type.small, 10);
        enemies[0] = StarShipController.Load(new StarShip(enemyConfig), transform, new Vector3(3, -1), enemyRotation, GenerateDrop(transform, enemyConfig));

        enemyConfig = new StarShipConfig(StarShip.Type.medium, 10);
		enemies[1] = StarShipController.Load(new StarShip(enemyConfig), transform, new Vector3(3, 2), enemyRotation, GenerateDrop(transform, enemyConfig));
    }

	private List<ResourceController> GenerateDrop(Transform parent, StarShipConfig config)
	{
        var result = new List<ResourceController>();
        // Each enemy gets the same five pickups, and all are also kept in resources so Update can
        // test clicks on them.
        result.Add(ResourceController.Load("money", 1, transform, Vector3.zero));
        result.Add(ResourceController.Load("money", 1, transform, Vector3.zero));
        result.Add(ResourceController.Load("crystal", 1, transform, Vector3.zero));
        result.Add(ResourceController.Load("material", 2, transform, Vector3.zero));
        result.Add(ResourceController.Load("material", 2, transform, Vector3.zero));
        resources.AddRange(result);
        return result;
    }

    private bool IsAllEnemiesDestroyed()
    {
        foreach (var enemy in enemies)
        {
            if(enemy.IsAlive)
                return false;
        }
        return true;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = MainCamera.mainCamera.ScreenPointToRay(Input.mousePosition);

            foreach (var resource in resources)
            {
                if (resource.IsHit(ray))
                {
                    // ResourceController.IsHit is false unless the pickup is floating, so hidden
                    // or already collected pickups are passed over.
                    resource.Collect(player.transform.position);
                }
            }

            foreach (var enemy in enemies)
            {
                enemy.Fire(ray, damage);
            }
        }

        // Checked every frame, so after victory ShowNext is called again on each frame.
        if (IsAllEnemiesDestroyed())
        {
            battleUI.ShowNext();
        }
    }
}
