/*
 * Animates a collectible pickup through a small state machine: Load instantiates a prefab hidden
 * and inactive, and Drop reveals it and eases it outward, after which it drifts and spins while
 * Floating. Ray hits are reported only while Floating; Collect then eases the pickup toward a
 * target point and destroys it when the timer runs out. Update dispatches on the state, and Hided
 * does nothing.
 */
using UnityEngine;

public class ResourceController : MonoBehaviour
{
    public enum State
    {
        Hided,
        Dropped,
        Floating,
        Collected
    }

    [SerializeField]
    private HitObjectController hitController;

	private int count;

    private State state = State.Hided;
    private float animationTimer;
    private const float collectionTime = 0.5f;

    private Vector3 floatVector = Vector3.zero;
    private Vector3 endPosition = Vector3.zero;
    private Vector3 startPosition = Vector3.zero;

    private const float dropTime = 0.4f;

    private Vector3 rotationAxis;
    private const float rotationSpeed = 60;


    public void Start()
    {
        // Each pickup gets a random unit axis, so pickups spin differently while floating.
        rotationAxis = Random.insideUnitSphere.normalized;
    }

	public void Update ()
	{
	    switch (state)
	    {
            case State.Dropped:
                AnimateDrop();
                break;
            case State.Floating:
	            transform.position += floatVector * Time.deltaTime;
	            transform.rotation *= Quaternion.AngleAxis(rotationSpeed * Time.deltaTime, rotationAxis);
                break;
            case State.Collected:
                AnimateCollection();
                break;

        }
	}

    private void AnimateDrop()
    {
		animationTimer -= Time.deltaTime;
        if (animationTimer > 0)
        {
            // timer runs from 0 to 1 and the lerp factor 1 - timer² from 1 to 0; at half the drop
            // time the factor is 0.75, so the pickup has covered a quarter of the way, starting
            // slowly and speeding up.
            var timer = 1 - (animationTimer / dropTime);

            transform.position = Vector3.Lerp(endPosition, startPosition, 1 - timer*timer);

        }
        else
        {
            // When the timer runs out the pickup switches to Floating without snapping to
            // endPosition.
            state = State.Floating;
        }
    }

    private void AnimateCollection()
    {
        animationTimer -= Time.deltaTime;
        if (animationTimer > 0)
        {
            var timer = 1 - (animationTimer / collectionTime);

            transform.position = Vector3.Lerp(endPosition, startPosition, 1 - timer * timer);

        }
        else
        {
            // A collected pickup is destroyed once collectionTime has passed.
            Destroy(gameObject);
        }
    }

	public static ResourceController Load(string name, int count, Transform parent, Vector3 position)
    {
        // The prefab path is built from the name, so "money" loads Prefabs/Resources/money.
        var prototype = Resources.Load<ResourceController>("Prefabs/Resources/" + name);
        var instance = Instantiate(prototype, position, Quaternion.identity, parent);
		instance.count = count;
		instance.state = State.Hided;
		// Kept inactive, so it neither draws nor runs Update until Drop.
		instance.gameObject.SetActive(false);
        return instance;
    }

    public void Drop(Vector3 position)
    {
        gameObject.SetActive(true);
        transform.position = position;
        // Random 2D drift of up to 0.3 units per second, and the drop ends four times that away,
        // up to 1.2 units.
        floatVector = Random.insideUnitCircle * 0.3f;
        state = State.Dropped;
        startPosition = transform.position;
        endPosition = startPosition + floatVector * 4f;
        animationTimer = dropTime;
    }

    public bool IsHit(Ray ray)
    {
        if (state != State.Floating)
            return false;

        return hitController.IsHit(ray);
    }

    public void Collect(Vector3 collectPosition)
    {
        // The state becomes Collected only from Floating, but the targets and timer are reset in
        // any state.
        if (state == State.Floating)
            state = State.Collected;

        startPosition = transform.position;
        endPosition = collectPosition;
        animationTimer = collectionTime;
    }

}
