// Stand-in for the game engine (UnityEngine): WWW, reads plain paths and file:// URLs at once, http:// URLs off the main thread.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { UseProxy = false });
        private readonly CancellationTokenSource _cancel;
        private volatile bool _done;
        private volatile float _progress;
        private byte[] _bytes;
        private string _error;
        private AssetBundle _bundle;
        private bool _bundleRead;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                _cancel = new CancellationTokenSource();
                Task.Run(() => Fetch(url, _cancel.Token));
                return;
            }
            string path = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                Uri uri;
                path = Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.LocalPath : url.Substring(7);
            }
            try { _bytes = File.ReadAllBytes(path); }
            catch (Exception e) { _error = "Couldn't open file " + path + ": " + e.Message; }
            _done = true;
        }

        private async Task Fetch(string address, CancellationToken token)
        {
            byte[] data = null;
            string err = null;
            try
            {
                using (var response = await Http.GetAsync(address, HttpCompletionOption.ResponseHeadersRead, token))
                using (var stream = await response.Content.ReadAsStreamAsync(token))
                {
                    long? length = response.Content.Headers.ContentLength;
                    var ms = new MemoryStream();
                    var buffer = new byte[65536];
                    int n;
                    while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                    {
                        ms.Write(buffer, 0, n);
                        if (length > 0) _progress = Math.Min(0.99f, ms.Length / (float)length.Value);
                    }
                    data = ms.ToArray();
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                if (token.IsCancellationRequested) return;
                err = e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message;
            }
            // The result lands on the main thread, at the start of a frame, as the engine does.
            Engine.Post(() => { _bytes = data; _error = err; _done = true; });
        }

        public string url { get; private set; }

        public bool isDone { get { return _done; } }

        public float progress { get { return _done ? 1f : _progress; } }

        public string error { get { return _done ? _error : null; } }

        public byte[] bytes { get { return _done && _bytes != null ? _bytes : Array.Empty<byte>(); } }

        public string text { get { return BundleFormat.Text(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (_done && !_bundleRead)
                {
                    _bundleRead = true;
                    _bundle = _error == null ? AssetBundle.LoadFromMemory(bytes) : null;
                }
                return _bundle;
            }
        }

        public override bool keepWaiting { get { return !_done; } }

        public void Dispose()
        {
            if (_cancel != null) _cancel.Cancel();
        }
    }
}
