using System.Collections.Generic;

namespace Zero.TelnoLio.Base
{
    /// <summary>
    /// List whose count is read as size.
    /// </summary>
    public class SNList<T> : List<T>
    {
        public int size { get { return Count; } }
    }
}
