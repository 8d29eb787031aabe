// A plain stand-in for Unity's engine, which doesn't run here.
namespace UnityEngine.Experimental.Rendering;

public enum GraphicsFormat
{
    R8G8B8A8_UNorm
}
