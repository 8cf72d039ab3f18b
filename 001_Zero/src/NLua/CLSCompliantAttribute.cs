/*
 * Attribute usable on any target that stores the flag passed to its constructor and exposes it
 * read-only through IsCompliant.
 */
using System;

namespace NLua
{
    [AttributeUsage(AttributeTargets.All)]
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CLSCompliantAttribute : System.Attribute
    {
        bool _compliant;
        public CLSCompliantAttribute(bool isCompliant)
        {
            _compliant = isCompliant;
        }
        public bool IsCompliant { get { return _compliant; } }
    }
}
