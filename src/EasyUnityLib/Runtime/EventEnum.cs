namespace EasyUnityLib.Runtime
{
    /// <summary>
    /// The events sent through EventManager.
    /// </summary>
    public enum EventEnum
    {
        Revive,
    }
}
