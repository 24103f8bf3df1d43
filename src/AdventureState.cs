/*
 * Builds the exploration map when the scene starts: a random list of orbit points is generated,
 * one clone of a prototype system object is placed per point, and the player's ship marker is put
 * at a random angle. Each frame, a left mouse click casts a ray from the main camera and tests it
 * against every placed system object. A hit moves the marker onto that object's position and
 * switches to the flight state. Showing this state opens the map UI.
 */
using UnityEngine;

public class AdventureState : State
{
    [SerializeField]
    private ShipMarkerController heroShipMarker;
    [SerializeField]
    private SystemObjectController adventurePointPrototype;

    [SerializeField] private SystemObjectController[] systemObjects;

#pragma warning disable CS0414
    [SerializeField]
    private ExplorePointConfig[] points;
#pragma warning restore CS0414

    private void Start()
	{
        // Level data has to exist before GenerateMap turns each config into a scene object, and
        // the click test in Update walks the array built here.
        points = GenerateLevel();
	    systemObjects = GenerateMap(points);
	    // Rotating (3, 0, 0) by a random Z angle puts the marker on a circle of radius 3 around
	    // the origin, and an orbital distance of 0 keeps its inner marker at the pivot.
	    heroShipMarker.SetPosition(Quaternion.Euler(0, 0, Random.Range(0f, 360f)) * new Vector3(3, 0), 0);
    }

    protected override void OnStateShow()
    {
        UILayer.Show<MapUI>();
    }

    private ExplorePointConfig[] GenerateLevel()
    {
        var result = new System.Collections.Generic.List<ExplorePointConfig>();

        // The integer upper bound is exclusive, so 3 to 5 points are made.
        var pointsCount = Random.Range(3, 6);
        for (var i = 0; i < pointsCount; i++)
        {
            // Point i sits at radius 0.6·i and about 105·i degrees with ±20 degrees of jitter, so
            // point 0 has radius 0 and point 2 has radius 1.2 near 210 degrees.
            var config = new ExplorePointConfig(i * 0.6f, i*105f + Random.Range(-20f, 20f), BattleActivityConfig.GenerateRandom());
            result.Add(config);
        }

        return result.ToArray();
    }

    private SystemObjectController[] GenerateMap(ExplorePointConfig[] pointsData)
    {
        var result = new System.Collections.Generic.List<SystemObjectController>();

        foreach (var pointData in pointsData)
        {
            result.Add(GeneratePoint(pointData));
        }

		// The prototype is hidden once all clones exist; each clone turns itself on in Init, so
		// the template itself does not stay visible on the map.
		adventurePointPrototype.gameObject.SetActive(false);
        return result.ToArray();
    }

    private SystemObjectController GeneratePoint(ExplorePointConfig systemData)
    {
        var result = Instantiate(adventurePointPrototype, transform);
        result.Init(systemData);

        return result;
    }

    private void MoveToPoint(ExplorePointConfig systemObject)
    {
        // The marker goes to the point's position at angle shift 0, with its inner marker offset
        // 0.2 units.
        heroShipMarker.SetPosition(systemObject.GetPosition(0), 0.2f);

        Show<ShipFlyState>();
     }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = MainCamera.mainCamera.ScreenPointToRay(Input.mousePosition);

            foreach (var controller in systemObjects)
            {
                if (controller.IsHit(ray))
                {
                    MoveToPoint(controller.Config);
                }
            }
        }
    }
}
