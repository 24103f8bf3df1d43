/*
 * One floating text: Init sets its text, color and position and activates it. Update then raises
 * it one unit over two seconds and fades it during the last second. Finally it deactivates the
 * object, so the pool can reuse it.
 */
using UnityEngine;

public class TextEffectController : MonoBehaviour
{
    [SerializeField]
    private TextMesh textMesh;

    private const float fullLifeTime = 2.0f;
    private const float hideLifeTime = 1.0f;

    private float lifeTime;

    private Vector3 startPosition;

    private Transform selfTransform;

    private Color color = Color.white;

    private float startAlpha = 1.0f;

    public void Init(Vector3 position, string text, Color textColor)
    {
        color = textColor;

        startAlpha = textColor.a;
        startPosition = position;
        selfTransform.localPosition = position;
        lifeTime = fullLifeTime;
        textMesh.text = text;
        textMesh.color = color;
        gameObject.SetActive(true);
    }

    private void Awake()
    {
        selfTransform = transform;
        lifeTime = fullLifeTime;
    }

    private void Update()
    {
        if (lifeTime > 0)
        {
            lifeTime -= Time.deltaTime;
            // Rise is 1 - lifeTime/2, so 0.5 s after Init the text is 0.25 units above its start.
            selfTransform.localPosition = startPosition + Vector3.up * (1 - lifeTime / fullLifeTime);

            // Alpha stays full until one second remains and then falls linearly, so with 0.5 s
            // left it is half the starting alpha.
            var alpha = Mathf.Min(1, lifeTime / hideLifeTime);

            color.a = startAlpha * alpha;
            textMesh.color = color;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

}
