namespace EasyUnityLib.Runtime
{
    /// <summary>
    /// One instance of T for the whole process.
    /// </summary>
    public class XSingleton<T> where T : new()
    {
        private static readonly T mInstance = new T();

        /// <summary>
        /// The shared instance.
        /// </summary>
        public static T Instance
        {
            get { return mInstance; }
        }
    }
}
