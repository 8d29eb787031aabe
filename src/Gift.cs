/*
 * Abstract base for components that act when Activate is called.
 */
using UnityEngine;

public abstract class Gift : MonoBehaviour
{
    public abstract void Activate();
}
