/*
 * Collectible that spawns its effect with its own rotation, hides itself and returns its number.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    public int number;
    public GameObject effect;

    public int Collect()
    {
        GameObject spawnedEffect = Instantiate(effect, transform.position, Quaternion.identity);
        spawnedEffect.transform.eulerAngles = transform.eulerAngles;

        gameObject.SetActive(false);

        return number;
    }
}
