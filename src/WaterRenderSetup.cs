/*
 * Renders the water camera into a downsampled RenderTexture and binds it to the water material as
 * _dropsTex.
 */
using UnityEngine;

public class WaterRenderSetup : MonoBehaviour
{
    [SerializeField]
    private Camera waterCam;
    [Range(0, 4)]
    [SerializeField]
    private int downsampling;
    [SerializeField]
    private Material waterMaterial;

    private Vector2Int screen;
    private RenderTexture rt;

    private void Start()
    {
        SetupWater();
    }

    private void SetupWater()
    {
        screen = new Vector2Int(Screen.width, Screen.height);

        // The ratio is a power of two. Downsampling 2 gives a ratio of 4, so 1920x1080 becomes
        // 480x270.
        var ratio = Mathf.Pow(2, downsampling);
        var desc = new RenderTextureDescriptor(Mathf.RoundToInt(Screen.width / ratio), 
            Mathf.RoundToInt(Screen.height / ratio),
            UnityEngine.Experimental.Rendering.GraphicsFormat.R8G8B8A8_UNorm, 0);

        rt = new RenderTexture(desc);

        waterCam.targetTexture = rt;

        waterMaterial.SetTexture("_dropsTex", rt);
    }

    private void Update()
    {
        // The size is compared with the one cached by SetupWater. On a change, the old texture is
        // released and destroyed before a new one is built and reassigned to the camera and the
        // material.
        if(screen != new Vector2Int(Screen.width,Screen.height))
        {
            rt.Release();
            Destroy(rt);

            SetupWater();
        }
    }

    private void OnDestroy()
    {
        rt.Release();
    }
}
