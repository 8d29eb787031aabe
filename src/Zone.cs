/*
 * Spawns and recycles water drops. Fountains entering the trigger join a stream list or a pusher
 * list and leave it on exit, while drops leaving the trigger are respawned. GenerateWater creates
 * config.dropCount drops at dropRate intervals. RespawnDrop puts a drop at a random fountain with
 * that fountain's launch velocity, throws it from above when no fountain fits, or hides it once
 * RecordTimer.haveFinished is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zone : MonoBehaviour
{
    [SerializeField]
    private ZoneSettings config;

    List<Fountain> streams = new List<Fountain>();
    List<Fountain> pushers = new List<Fountain>();

    void Start()
    {
        StartCoroutine(GenerateWater());
    }

    private IEnumerator GenerateWater()
    {
        for (int i = 0; i < config.dropCount; i++)
        {
            yield return new WaitForSeconds(config.dropRate);

            var dropBody = Instantiate(config.dropPrefab).GetComponent<Rigidbody2D>();

            // Because i starts at 0, drops 0, 10, 20 and so on get 1% more mass when heavyDropRate
            // is 10.
            if(i % config.heavyDropRate == 0)
            {
                dropBody.mass *= 1.01f;
            }

            dropBody.gameObject.SetActive(true);

            RespawnDrop(dropBody);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Drop colliders are ignored on entry; they only matter when they leave.
        if (collision.transform.parent.CompareTag("drop")) return;

        Fountain fountain = collision.GetComponent<Fountain>();
        if (fountain.stream)
        {
            streams.Add(fountain);
        }
        else
        {
            pushers.Add(fountain);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.transform.parent.CompareTag("drop"))
        {
            Rigidbody2D body = collision.attachedRigidbody;

            RespawnDrop(body);
        }
        else
        {
            Fountain fountain = collision.GetComponent<Fountain>();

            // One-time fountains are switched off as they leave, and are still removed from their
            // list below.
            if (fountain.oneTime) fountain.gameObject.SetActive(false);

            if (fountain.stream)
            {
                streams.Remove(fountain);
            }
            else
            {
                pushers.Remove(fountain);
            }
        }
    }

    public void RespawnDrop(Rigidbody2D body)
    {
        if (RecordTimer.haveFinished)
        {
            body.gameObject.SetActive(false);

            return;
        }

        // A stream is chosen with probability distribution, so 0.5 gives even odds. A stream is
        // always chosen when there are no pushers, so the pusher branch never indexes an empty
        // list.
        bool usingStream = Random.Range(0f,1) < config.distribution || pushers.Count == 0;

        Fountain randomSource; 
        if(usingStream)
        {
            //Wild throw
            if (streams.Count == 0)
            {
                WildThrow(body);

                return;
            }

            randomSource = streams[Random.Range(0, streams.Count)];
        }
        else
        {
            randomSource = pushers[Random.Range(0, pushers.Count)];
        }

        body.transform.position = randomSource.transform.position;
        // Launches along the fountain's local up axis at its startVelocity.
        body.velocity = randomSource.transform.up * randomSource.startVelocity;
    }

    private void WildThrow(Rigidbody2D body)
    {
        // Places the drop ten units above the zone's centre, scaled by the zone's vertical scale,
        // falling straight down at speed 10.
        body.transform.position = this.transform.position + Vector3.up * 10 * transform.localScale.y;

        body.velocity = Vector2.down * 10;
    }
}
