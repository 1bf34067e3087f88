using System.Collections.Generic;

namespace EasyUnityLib.Runtime
{
    /// <summary>
    /// The values sent with an event, kept in the order they were added.
    /// </summary>
    public class EventParams
    {
        private readonly List<object> mValues = new List<object>();

        /// <summary>
        /// Adds a value after the ones already added.
        /// </summary>
        public void Add(object value)
        {
            mValues.Add(value);
        }

        /// <summary>
        /// The value added at this position.
        /// </summary>
        public object this[int index]
        {
            get { return mValues[index]; }
        }
    }
}
