using System;
using UnityEngine;

/// <summary>
/// Loads a streamed texture into its object's image.
/// </summary>
public class StreamTextureLoader : MonoBehaviour
{
    // Loads this loader's texture.
    public void Load()
    {
        throw new NotImplementedException();
    }

    // A loaded texture, or null.
    public static Texture2D FetchTexture(string path)
    {
        throw new NotImplementedException();
    }

    // The placeholder texture.
    public static Texture2D GetTextureDefault()
    {
        throw new NotImplementedException();
    }

    // Loads path into tex; true on success.
    public static bool LoadTexture(string path, ref Texture2D tex, bool cache)
    {
        throw new NotImplementedException();
    }
}
