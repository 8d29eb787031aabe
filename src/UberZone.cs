/*
 * When a collider whose parent is tagged "drop" leaves this trigger, passes its rigidbody to the
 * Zone for respawn.
 */
using UnityEngine;

public class UberZone : MonoBehaviour
{
    [SerializeField]
    private Zone zone;

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.transform.parent.CompareTag("drop"))
        {
            Rigidbody2D drop = collision.attachedRigidbody;

            zone.RespawnDrop(drop);
        }
    }
}
