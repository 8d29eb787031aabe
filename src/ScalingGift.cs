/*
 * Grows or shrinks the gift once when activated: the Scale coroutine eases its local scale toward
 * the base scale multiplied per axis by scalingFactor, following scaleCurve over scaleDuration
 * seconds, then spawns the effect and destroys the object.
 */
using UnityEngine;

public class ScalingGift : Gift
{
    [SerializeField]
    private float scaleDuration = 0.5f;
    [SerializeField]
    private Vector3 scalingFactor = Vector3.one;
    [SerializeField]
    private AnimationCurve scaleCurve;
    [SerializeField]
    private GameObject effect;

    private bool isActivated = false;

    public override void Activate()
    {
        if (isActivated) return;
        // Set before the coroutine starts so that repeat calls return early and only one animation
        // runs.
        isActivated = true;

        StartCoroutine(Scale());
    }

    private System.Collections.IEnumerator Scale()
    {
        Vector3 baseScale = transform.localScale;
        Vector3 finalScale = Vector3.Scale(baseScale, scalingFactor);

        float timer = 0.0f;
        while(timer < 1.0f)
        {
            // The timer runs from 0 to 1, so with a duration of 0.5 and a deltaTime of 0.02 it
            // adds 0.04 per frame. The final frame can evaluate the curve slightly past 1.
            timer += Time.deltaTime / scaleDuration;
            float progress = scaleCurve.Evaluate(timer);

            transform.localScale = Vector3.Lerp(baseScale, finalScale, progress);

            yield return new WaitForEndOfFrame();
        }

        Instantiate(effect, transform.position, Quaternion.identity);

        Destroy(gameObject);
    }
}
