// Part of the stand-in for the Unity engine: a download; only file:// URLs work (no network).
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            string path = url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : null;
            error = path == null ? "network unreachable" : File.Exists(path) ? null : "file not found: " + path;
        }

        public bool isDone => true;
        public string error { get; }

        // A blank 64x64 placeholder, whatever was read.
        public Texture2D texture => new Texture2D(64, 64) { name = "WWW" };

        // Nothing is held open here.
        public void Dispose()
        {
        }
    }
}
