/*
 * Once StartDestruction is called, moves the object in a straight line from where it stood and
 * spins it about Z, both driven by elapsed time.
 */
using UnityEngine;

public class DestructionEffectController : MonoBehaviour
{
    [SerializeField]
    private Vector3 flyDirection = Vector3.up * 0.05f;

    [SerializeField]
    private float rotationSpeed;

    private float animationTime;
    private bool isActive;
    private Vector3 startPosition;
    private Transform selfTransform;

    public void StartDestruction()
    {
        isActive = true;
        animationTime = 0;
        selfTransform = transform;
        startPosition = transform.position;
        // The direction is turned by the object's rotation so the piece flies along its local up;
        // with the default value it moves 0.05 units per second.
        flyDirection = transform.rotation * flyDirection;
    }

    private void Update ()
    {
	    if(!isActive)
            return;

        animationTime += Time.deltaTime;

        selfTransform.position = startPosition + flyDirection*animationTime;
        selfTransform.localEulerAngles = new Vector3(0, 0, animationTime*rotationSpeed);
    }
}
