/*
 * Data only: two flags and a start speed that Game sets.
 */
using UnityEngine;

public class Fountain : MonoBehaviour
{
    public bool stream;
    public bool oneTime;
    public float startVelocity;
}
