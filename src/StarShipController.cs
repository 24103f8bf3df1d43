/*
 * Scene component that wraps a StarShip. Load instantiates the hull prefab named after the hull
 * type and attaches the ship data and its resource drops. Fire checks a click ray against the
 * ship's colliders and, while the ship is alive, applies damage. It then shows a damage number or,
 * when the ship dies, the destruction text, effects and drops.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarShipController : MonoBehaviour
{
    [SerializeField]
    private HitObjectController hitController;

    private StarShip starShip = new StarShip(StarShip.Type.medium, 100);
    public List<ResourceController> Drop = new List<ResourceController>();

    public bool IsAlive
    {
        get
        {
            return starShip.IsAlive;
        }
    }

    private void Start ()
    {

    }

    private void Update ()
    {

    }

    public static StarShipController Load(StarShip starShip, Transform parent, Vector3 position, Quaternion rotation, List<ResourceController> drop = null )
    {
        // The enum name selects the prefab, so Type.small loads Prefabs/StarShips/small.
        var prototype = Resources.Load<StarShipController>("Prefabs/StarShips/" + starShip.HullType);
        var instance = Instantiate(prototype, position, rotation, parent);
        instance.starShip = starShip;
        instance.Drop = drop;
        return instance;
    }

    public void Fire(Ray ray, int damage)
    {
        // Dead ships ignore further rays, so through Fire the killing hit is the last one that
        // reaches Destroy.
        if (!IsAlive)
            return;
        
        if (hitController.IsHit(ray))
        {
            starShip.Hit(damage);
            if (starShip.IsAlive)
            {
                Hit(damage);
            }
            else
            {
                Destroy();
            }
        }
    }

    public void OnStart()
    {

    }

    public void Hit(int damage)
    {
        // Jitter of up to 0.2 units spreads repeated numbers, and Vector3.forward shifts the text
        // one unit along Z.
        TextEffects.Show(transform.position + ((Vector3) Random.insideUnitCircle)*0.2f + Vector3.forward, "-" + damage, Color.red);

    }

    public void Destroy()
    {
        TextEffects.Show(transform.position + ((Vector3)Random.insideUnitCircle) + Vector3.forward, "Destroy!", Color.red);

        var effectsControllers = GetComponentsInChildren<DestructionEffectController>();
        foreach (var effectController in effectsControllers)
        {
            effectController.StartDestruction();
        }

        // Drop may be null when Load received none; otherwise every listed pickup is released at
        // the ship's position.
        if (Drop != null)
        {
            foreach (var resourceController in Drop)
            {
                resourceController.Drop(transform.position);
            }
        }
    }

}
