/*
 * Holds the enemy ship list for one battle and can build a random one with one or two small ships,
 * each given 8 to 15 hit points.
 */
using UnityEngine;

public sealed class BattleActivityConfig
{
    public StarShipConfig[] Enemies { get; private set; }

    public BattleActivityConfig(StarShipConfig[] enemies)
    {
        Enemies = enemies;
    }


    public static BattleActivityConfig GenerateRandom()
    {
        var enemyCount = Random.Range(1, 3);
        var enemies = new StarShipConfig[enemyCount];
        for (int i = 0; i < enemies.Length; i++)
        {
			enemies[i] = new StarShipConfig(StarShip.Type.small, Random.Range(8, 16));
        }

        var result = new BattleActivityConfig(enemies);

        return result;
    }
}
