namespace Assets.Plugins.Scripts.Zero.Common {
    using System.Reflection;

    public static class Global {
        /// <summary>The game's main library (Assembly-CSharp), loaded by Driver.</summary>
        public static Assembly Assembly;
    }
}
