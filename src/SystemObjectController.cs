/*
 * Map object for one explore point: Init activates it, places it at the point and draws the
 * point's orbit as a line, while IsHit forwards ray tests to its hit controller.
 */
using UnityEngine;

public class SystemObjectController : MonoBehaviour
{
    public ExplorePointConfig Config { get; private set; }

    [SerializeField]
    private HitObjectController hitController;

    [SerializeField]
    private LineRenderer orbitalLine;

    public void Init (ExplorePointConfig config)
    {
        gameObject.SetActive(true);

        Config = config;

        transform.position = Config.GetPosition(0);

        SetOrbitalLine(Config);
    }

    private void SetOrbitalLine(ExplorePointConfig config)
    {
        // Eight vertices per unit of circumference: radius 1.2 gives (int)(7.54 × 8) = 60 points,
        // and radius 0 gives none.
        var positionCount = (int) (Mathf.PI*2*config.Radius*8);
        orbitalLine.positionCount = positionCount;
        for (var i = 0; i < positionCount; i++)
        {
            // A spacing of 360/(n-1) puts the last vertex at 360 degrees, so the line closes on
            // the first vertex.
            orbitalLine.SetPosition(i, config.GetPosition(360f / (positionCount - 1) * i));
        }
    }

    public bool IsHit(Ray ray)
    {
        return hitController.IsHit(ray);
    }

    private void Start ()
    {

    }

    private void Update () 
    {
        
    }
}
