// Part of the stand-in for the Unity engine: a download; only file:// URLs work (no network).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            string path = url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : null;
            error = path == null ? "network unreachable" : File.Exists(path) ? null : "file not found: " + path;
            bytes = error == null ? File.ReadAllBytes(path) : new byte[0];
        }

        public bool isDone => true;
        public string error { get; }
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);

        // A blank 64x64 placeholder, whatever was read.
        public Texture2D texture => new Texture2D(64, 64) { name = "WWW" };
    }
}
