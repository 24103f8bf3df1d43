/*
 * Runs a turn-based duel between ship components: the controller initializes every ship in its
 * array, starts the first ship's turn, and on each MakeTurn ends the current ship's turn and
 * starts the next, wrapping back to index 0. A ship's turn restores shield up to its cap, cools
 * heat, resets energy and, for AI ships, schedules random weapon fire followed by a timed MakeTurn
 * call. Weapons spend owner energy and pass typed damage to the enemy ship, which subtracts
 * protection, drains shield first and then armor, and refreshes the stats text.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class BattleControllerPrototype : MonoBehaviour
{
    /// <summary>
    /// Index into ships of the ship whose turn it is; CurrentShip reads it without a bounds check,
    /// so it has to stay below ships.Length.
    /// </summary>
    public int currentShipId;


    [SerializeField]
    private ShipPrototype[] ships = new ShipPrototype[2];

    #region properties

    public ShipPrototype CurrentShip
    {
        get
        {
            return ships[currentShipId];
        }
    }

    #endregion

    // Use this for initialization
    private void Start()
    {
        foreach (ShipPrototype ship in ships)
        {
            // Init has to come before any StartTurn, because an AI turn schedules
            // battleController.MakeTurn.
            ship.Init(this);
            ship.UpdateParams();
        }

        CurrentShip.StartTurn();
    }

    public void MakeTurn()
    {
        CurrentShip.EndTurn();

        // The name is captured before the index advances, so the log names both the finished ship
        // and the next one.
        var end = CurrentShip.name;

        // With two ships the id goes 0, 1, 0, 1, and reaching ships.Length wraps it to 0.
        currentShipId++;
        if(currentShipId >= ships.Length)
        {
            currentShipId = 0;
        }

        Debug.Log(end + "end turn" + CurrentShip.shipName + " Start turn");

        CurrentShip.StartTurn();
    }
}



public class ShipPrototype : MonoBehaviour
{
    [SerializeField]
    private WeaponPrototype[] weapons = new WeaponPrototype[] {
        new WeaponPrototype(WeaponType.Missile, "Rocket", 10, 1),
        new WeaponPrototype(WeaponType.Kinetic, "Plasma", 10, 1),
        new WeaponPrototype(WeaponType.Laser, "Laser", 10, 1)
    };

    #region params
    [SerializeField]
    public string shipName = "Player";
    [SerializeField]
    public UnityEngine.Color shipColor = Color.blue;
    [SerializeField]
    public Text textParams;
    [SerializeField]
    public int armor = 100;
    [SerializeField]
    public int maxArmor = 100;
    [SerializeField]
    public int shield = 50;
    [SerializeField]
    public int maxShield = 50;
    [SerializeField]
    public int restoreShielPerTurn = 5;
    [SerializeField]
    public int heat = 0;
    [SerializeField]
    public int maxHeat = 10;
    [SerializeField]
    public int coolPerTurn = 2;
    [SerializeField]
    public int energy = 10;
    [SerializeField]
    public int energyPerTurn = 3;

    [SerializeField]
    public int kineticProtection = 0;
    [SerializeField]
    public int laserProtection = 0;
    [SerializeField]
    public int missileProtection = 0;

    [SerializeField]
    public ShipPrototype enemy;

    [SerializeField]
    public bool isAi = false;
    #endregion

    #region privates
    private BattleControllerPrototype battleController;
    #endregion

    #region private members
    private float hitCount = 0;
    #endregion

    #region internal members

    internal void Init(BattleControllerPrototype battleControllerPrototype)
    {
        battleController = battleControllerPrototype;
    }

    #endregion

    public void StartTurn()
    {
        TextEffects.Show(Vector3.zero, shipName + " turn", shipColor);

        // Shield regeneration is clamped: shield 48 with regen 5 and max 50 ends at 50 rather than
        // 53.
        if (shield + restoreShielPerTurn > maxShield)
        {
            shield = maxShield;
        }
        else
        {
            shield += restoreShielPerTurn;
        }

        // Heat cools by coolPerTurn and floors at 0, so heat 1 with cooling 2 becomes 0.
        heat -= coolPerTurn;
        if(heat < 0)
        {
            heat = 0;
        }

        // Energy is set rather than added, so the new turn starts from energyPerTurn.
        energy = energyPerTurn;

        UpdateParams();


        textParams.color = Color.white;

        if (isAi)
        {
            MakeAutoTurn();
        }

        // Reset at turn start; Hit uses this count to stack this ship's damage numbers 0.2 units
        // lower per hit.
        hitCount = 0;
    }

    private void MakeAutoTurn()
    {


        // Ten shot attempts 0.2 s apart, from 0 to 1.8 s, and the turn passes at 2.2 s, after the
        // last attempt.
        for (int i = 0; i < 10; i++)
        {
            Timer.Add(i * 0.2f, UseRandomWeapon);
        }

        Timer.Add(2.2f, battleController.MakeTurn);
    }

    private void UseRandomWeapon()
    {
       int rnd = UnityEngine.Random.Range(0, weapons.Length);
        // A weapon whose cost exceeds the remaining energy is skipped, so an attempt can do
        // nothing.
        if (weapons[rnd].IsCanFire(this))
        {
            Fire(rnd);
        }
    }

    public void Fire(int weaponId)
    {
        // A null array, an out-of-range id or a null slot is ignored.
        if(weapons != null && weaponId >=0 && weaponId< weapons.Length && weapons[weaponId] != null)
        {
            weapons[weaponId].Fire(this, enemy);
        }
    }

    public void EndTurn()
    {
        // Zeroing energy makes weapons with a positive cost fail IsCanFire until the next
        // StartTurn.
        energy = 0;
        textParams.color = Color.gray;

    }

    public void UpdateParams()
    {
        if (textParams != null)
        {
            textParams.text = GetParams();
        }
    }

    private string GetParams()
    {
        // Displayed HP is armor plus shield, for example 100 + 50 = 150.
        var result = name + "\n(HP) " + (armor + shield) + " " +
                             "\n(A) " + armor + " (S)" + shield +
                             "\n{E} " + energy + " (+" + energyPerTurn + ")" +
                             "\n{Heat} " + heat + " (-" + coolPerTurn + ")";
        return result;
    }

    internal void Hit(WeaponType type, int inputDamage)
    {
        hitCount++;

        int damage = inputDamage;
        switch (type)
        {
            case WeaponType.Kinetic:
                // Protection is subtracted per damage type; a type with no matching case keeps the
                // full damage.
                damage -= kineticProtection;
                break;
            case WeaponType.Laser:
                damage -= laserProtection;
                break;
            case WeaponType.Missile:
                damage -= missileProtection;
                break;
        }

        TextEffects.Show(transform.position + new Vector3(0, hitCount * -0.2f), damage.ToString(), Color.red);
        Debug.Log(name + " hit!  Damage " + damage + " of type " + type);

        var inputTrue = damage;
        // Shield soaks damage first: shield 50 and damage 60 leave shield 0 and 10 for armor, and
        // damage equal to the shield also empties it and passes 0 on.
        if(shield > inputTrue)
        {
            shield -= inputTrue;
            inputTrue = 0;
        }
        else
        {
            inputTrue -= shield;
            shield = 0;
        }


        armor -= inputTrue;

        // Die is reached only below zero, so armor of exactly 0 does not call it.
        if (armor < 0)
        {
            Die();
        }
    }

    private void Die()
    {
        Debug.LogError(name + " ship is dead");
    }
}

[Serializable]
public class WeaponPrototype
{
    [SerializeField]
    private string name = "weapon name";
    [SerializeField]
    private int damage = 10;
    [SerializeField]
    private int energy = 1;
    [SerializeField]
    private WeaponType type;

    public WeaponPrototype(WeaponType weaponType, string weaponName, int weaponDamage, int energyCost = 1)
    {
        type = weaponType;
        name = weaponName;
        damage = weaponDamage;
        energy = energyCost;
    }

    public bool IsCanFire(ShipPrototype owner)
    {
        // A weapon can fire when the owner's current energy covers its cost.
        return owner.energy >= energy;
    }

    public void Fire(ShipPrototype owner, ShipPrototype enemy)
    {
        if (IsCanFire(owner))
        {
            // Energy is spent before the hit, and both ships' texts refresh whether or not the
            // shot fired.
            owner.energy -= energy;

            enemy.Hit(type, damage);
        }
        else
        {
            TextEffects.Show(owner.transform.position, "No energy!", Color.yellow);
        }

        owner.UpdateParams();
        enemy.UpdateParams();
    }

}
