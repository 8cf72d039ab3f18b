// Stand-in for the game engine (UnityEngine): TextAsset, a text or binary file of a bundle or of Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            _bytes = bytes;
        }

        public byte[] bytes { get { return _bytes; } }

        public string text { get { return BundleFormat.Text(_bytes); } }

        public override string ToString() { return text; }
    }
}
