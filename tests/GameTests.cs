/*
 * xUnit creates a new GameTests for each test, so the inherited Game constructor builds a fresh
 * scene every time, which the tests drive with Run and Exit. Dispose empties Host's static lists
 * and clears RecordTimer.haveFinished, because static state would otherwise carry into the next
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Game, System.IDisposable
{
    public void Dispose()
    {
        Host.Clear();
        RecordTimer.haveFinished = false;
    }

    [Fact]
    public void ZoneMakesDropsOnePerWaitEveryTenthHeavy()
    {
        // Six frames of 0.125 s make 0.75 s of game time, by which two drops are expected.
        Run(6);
        Assert.Equal(2, DropColliders().Length);
        Run(30);
        var drops = DropColliders().Select(c => c.attachedRigidbody).ToList();
        Assert.All(drops, drop => Assert.True(drop.gameObject.activeSelf && drop.velocity.y is 5 or 8));
        // Of the twelve drops, only indices 0 and 10 are expected to weigh 1.01.
        Assert.Equal(new[] { 0, 10 }, Enumerable.Range(0, 12).Where(i => drops[i].mass == 1.01f));
    }

    [Fact]
    public void ZonesRespawnDropsFromFountainsOrAWildThrowUntilTheRecordIsOver()
    {
        Run(4);
        var collider = DropColliders()[0];
        var drop = collider.attachedRigidbody;
        // distribution is changed between exits to pick where the drop comes back: 1 is expected
        // to give the stream fountain with velocity 5, and 0 the pusher's position.
        zoneSettings.distribution = 1;
        Exit(uberZone, collider);
        Assert.Equal((stream.transform.position, 5f), (drop.transform.position, drop.velocity.y));
        zoneSettings.distribution = 0;
        Exit(zone, collider);
        Assert.Equal(pusher.transform.position, drop.transform.position);
        Exit(zone, pusher);
        Exit(zone, stream);
        (zone.transform.position, zone.transform.localScale) = (new Vector3(1, 2, 0), Vector3.one * 2);
        zone.RespawnDrop(drop);
        Assert.Equal((new Vector3(1, 22, 0), new Vector2(0, -10), false), (drop.transform.position, drop.velocity, pusher.gameObject.activeSelf));
        RecordTimer.haveFinished = true;
        zone.RespawnDrop(drop);
        Assert.False(drop.gameObject.activeSelf);
    }

    [Fact]
    public void CameraZoomsWithSpeedAndClosesIn()
    {
        Run(50);
        float scale = zone.transform.localScale.x;
        Assert.Equal((5 * scale, 20 * scale), (waterCam.orthographicSize, background.transform.localScale.x));
        Assert.True(scale > 1.1f && Vector3.Distance(smartCamera.transform.position, player.transform.position) < 1);
    }

    [Fact]
    public void WaterTextureFollowsTheScreenAndIsReleased()
    {
        Run(1);
        var first = waterCam.targetTexture;
        (Screen.width, Screen.height) = (1280, 720);
        Run(1);
        var second = waterCam.targetTexture;
        // At 1920x1080 the texture is expected at 480x270 and at 1280x720 at 320x180, with the old
        // one queued for Destroy and the new one stored as _dropsTex.
        Assert.Equal((480, 270, 320, 180, second, true), (first.width, first.height, second.width, second.height, waterMaterial["_dropsTex"], Host.destroyed.Contains(first)));
        Object.Destroy(water.gameObject);
        Run(1);
        Assert.False(first.IsCreated() || second.IsCreated());
    }

    [Fact]
    public void StarGivesItsNumberHidesAndLeavesAnEffect()
    {
        Assert.Equal((3, false, 45f), (star.Collect(), star.gameObject.activeSelf, Host.scene.Last().transform.eulerAngles.z));
    }

    [Fact]
    public void GiftGrowsThenBurstsOnce()
    {
        Run(1);
        gift.Activate();
        gift.Activate();
        // Activate is called twice, yet the scale is expected to grow by 0.25 per frame up to 2
        // and to leave a single burst.
        foreach (float size in new[] { 1.25f, 1.5f, 1.75f, 2f })
        {
            Assert.Equal(size, gift.transform.localScale.x);
            Run(1);
        }
        Assert.Single(Host.scene, o => o.name == "Burst(Clone)");
        Assert.DoesNotContain(gift.gameObject, Host.scene);
    }
}
