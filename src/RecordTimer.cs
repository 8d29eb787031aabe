/// <summary>
/// Holds one static flag shared process-wide; GameTests sets it and resets it in Dispose.
/// </summary>
public static class RecordTimer
{
    public static bool haveFinished;
}
