using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads textures by path, keeping each once loaded; Load puts its own path's texture into its
/// object's Image.
/// </summary>
public class StreamTextureLoader : MonoBehaviour
{
    private static Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

    [SerializeField]
    private string m_Path;

    // Loads this loader's texture into its image.
    public void Load()
    {
        Texture2D tex = GetTextureDefault();
        LoadTexture(m_Path, ref tex, true);
        GetComponent<Image>().sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    // A texture loaded before, or null.
    public static Texture2D FetchTexture(string path)
    {
        Texture2D tex;
        return loaded.TryGetValue(path, out tex) ? tex : null;
    }

    // The texture shown while the real one loads.
    public static Texture2D GetTextureDefault()
    {
        return Resources.Load<Texture2D>("GameSprite/default");
    }

    // Loads path into tex; true on success. With cache, FetchTexture finds it afterwards.
    public static bool LoadTexture(string path, ref Texture2D tex, bool cache)
    {
        Texture2D found = Resources.Load<Texture2D>(path);
        if (found == null)
        {
            return false;
        }
        tex = found;
        if (cache)
        {
            loaded[path] = found;
        }
        return true;
    }
}
