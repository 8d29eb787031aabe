/*
 * Records the object's scale at Start, then sets it to that scale times a factor.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    private Vector3 startScale;

    private void Start()
    {
        startScale = transform.localScale;
    }

    public void Scale(float factor)
    {
        transform.localScale = startScale * factor;
    }
}
