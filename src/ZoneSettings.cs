/*
 * Asset holding the drop prefab, drop count, spawn interval, heavy-drop spacing and stream
 * probability that Zone reads.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ZoneConfig", menuName = "AquaSlide/ZoneConfig", order = 1)]
public class ZoneSettings : ScriptableObject
{
    public GameObject dropPrefab;
    public int dropCount = 200;
    public int heavyDropRate = 10;
    public float dropRate = 0.01f;

    [Range(0.0f, 1.0f)]
    public float distribution = 0.5f;
}
