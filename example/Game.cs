// Plays Unity's part: builds the scene, sends its triggers and runs its frames.
using System;
using System.Linq;
using UnityEngine;

public class Game
{
    /// <summary>
    /// The prefab is a GameObject like any other, so it sits in Host.scene; being inactive keeps
    /// Host.Step from running its components, and copies made from it take over its tag and active
    /// flag.
    /// </summary>
    public ZoneSettings zoneSettings = new() { dropCount = 12, dropRate = 0.25f, dropPrefab = new GameObject("Drop") { tag = "drop", activeSelf = false } };
    public Material waterMaterial = new();
    /// <summary>
    /// Field initializers run before the constructor body, so every object below already exists,
    /// registered in Host.scene in this order, when the wiring starts.
    /// </summary>
    public Zone zone = Add<Zone>();
    public UberZone uberZone = Add<UberZone>();
    public Fountain stream = Add<Fountain>(), pusher = Add<Fountain>();
    public Rigidbody2D player = Add<Rigidbody2D>();
    public Camera waterCam = Add<Camera>();
    public Follow background = Add<Follow>();
    public SmartCamera smartCamera = Add<SmartCamera>();
    public WaterRenderSetup water = Add<WaterRenderSetup>();
    public Star star = Add<Star>();
    public ScalingGift gift = Add<ScalingGift>();

    /// <summary>
    /// Names each new object after its component type, so the prefab's collider child is called
    /// Collider2D and its copies Collider2D(Clone), the name DropColliders searches for.
    /// </summary>
    static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    public Game()
    {
        zoneSettings.dropPrefab.AddComponent<Rigidbody2D>();
        // The collider lives on a child object: instantiating the prefab also copies objects
        // parented to it, and a copied collider's attachedRigidbody falls back to its parent's
        // Rigidbody2D.
        Add<Collider2D>().transform.parent = zoneSettings.dropPrefab.transform;
        // Host.Set writes fields by reflection, private ones included; a misspelt field name makes
        // GetField return null and the call throw.
        Host.Set(zone, "config", zoneSettings);
        Host.Set(uberZone, "zone", zone);
        (stream.stream, stream.startVelocity, pusher.oneTime, pusher.startVelocity, pusher.transform.position, player.velocity,
            background.transform.localScale) = (true, 5, true, 8, new Vector3(4, 0, 0), new Vector2(2, 0), Vector3.one * 20);
        foreach (var fountain in new[] { stream, pusher })
        {
            fountain.transform.parent = zone.transform;
            // SendMessage calls OnTriggerEnter2D on each component of the zone's object that has
            // it, passing a new collider on the fountain; Exit later sends that same collider back
            // through GetComponent.
            zone.gameObject.SendMessage("OnTriggerEnter2D", fountain.gameObject.AddComponent<Collider2D>());
        }
        Host.Set(smartCamera, "target", player);
        Host.Set(smartCamera, "config", new CameraSettings());
        Host.Set(smartCamera, "cameras", new[] { Add<Camera>(), waterCam });
        Host.Set(smartCamera, "zone", zone.transform);
        Host.Set(smartCamera, "backGround", background);
        Host.Set(water, "waterCam", waterCam);
        Host.Set(water, "downsampling", 2);
        Host.Set(water, "waterMaterial", waterMaterial);
        (star.number, star.effect, star.transform.eulerAngles) = (3, new GameObject("Sparkle"), new Vector3(0, 0, 45));
        Host.Set(gift, "scalingFactor", Vector3.one * 2);
        Host.Set(gift, "scaleCurve", AnimationCurve.Linear(0, 0, 1, 1));
        Host.Set(gift, "effect", new GameObject("Burst"));
    }

    /// <summary>
    /// Matching by the clone name rather than by type leaves out the prefab's own child collider;
    /// the result follows the order in which copies entered the scene.
    /// </summary>
    public Collider2D[] DropColliders() => Host.scene.Where(o => o.name == "Collider2D(Clone)").Select(o => o.GetComponent<Collider2D>()).ToArray();

    public void Exit(Component zone, Component collider) => zone.gameObject.SendMessage("OnTriggerExit2D", collider.GetComponent<Collider2D>());

    /// <summary>
    /// Each frame lasts 0.125 s, so Run(30) advances Time.time by 3.75 s, with every Host.Step
    /// starting, updating and moving the active objects.
    /// </summary>
    public static void Run(int frames) => Enumerable.Repeat(0.125f, frames).ToList().ForEach(Host.Step);

    public static void Main() => new Game().Play();

    void Play()
    {
        Run(30);
        // The water texture is kept before the screen size changes so that it can be compared with
        // the one read after the later frames.
        var (drops, texture) = (DropColliders(), waterCam.targetTexture);
        Exit(zone, pusher);
        Exit(zone, drops[0]);
        Exit(uberZone, drops[1]);
        // Heavy means a mass above 1; drops[0] and drops[1] were just sent out of two different
        // zones, so their parents' x positions are compared.
        Console.WriteLine($"Drops: {drops.Length}, heavy: {drops.Count(d => d.attachedRigidbody.mass > 1)}, "
            + $"respawned at x {drops[0].transform.parent.position.x}, {drops[1].transform.parent.position.x}");
        Console.WriteLine($"Camera x: {smartCamera.transform.position.x:0.#}, size: {waterCam.orthographicSize:0.#}; "
            + $"zone scale: {zone.transform.localScale.x:0.#}, background: {background.transform.localScale.x:0.#}");
        (Screen.width, Screen.height) = (1280, 720);
        gift.Activate();
        Run(2);
        // Interpolated parts are evaluated left to right, so Collect runs before Host.scene.Last()
        // is read, and that read sees anything Collect adds.
        Console.WriteLine($"Water: {texture.width}x{texture.height}, resized: {waterCam.targetTexture.width}x{waterCam.targetTexture.height}; "
            + $"star: {star.Collect()}, effect rotation: {Host.scene.Last().transform.eulerAngles.z}; gift scale: {gift.transform.localScale.x:0.##}");
        Run(3);
        Console.WriteLine($"Gift bursts: {Host.scene.Count(o => o.name == "Burst(Clone)")}");
    }
}
