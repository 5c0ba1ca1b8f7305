using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the small board pictures of the level list.
/// </summary>
public class LevelThumbnailCreater : MonoBehaviour
{
    // Pixels of one board cell in a thumbnail.
    private const int CellPixels = 16;

    private static LevelThumbnailCreater _instance;
    private Dictionary<string, Sprite> thumbnails = new Dictionary<string, Sprite>();

    public static LevelThumbnailCreater instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("LevelThumbnailCreater");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<LevelThumbnailCreater>();
            }
            return _instance;
        }
    }

    // Builds (or reuses) the thumbnail of a board and hands it to callback, a frame later when async.
    public void FetchThumbnail(string queue, int mapSize, bool async, Action<Sprite> callback)
    {
        Sprite sprite;
        if (!thumbnails.TryGetValue(queue, out sprite))
        {
            Texture2D tex = new Texture2D(mapSize * CellPixels, mapSize * CellPixels);
            tex.name = "Thumbnail " + queue;
            sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            thumbnails[queue] = sprite;
        }
        if (async)
        {
            StartCoroutine(Deliver(sprite, callback));
        }
        else
        {
            callback(sprite);
        }
    }

    private IEnumerator Deliver(Sprite sprite, Action<Sprite> callback)
    {
        yield return null;
        callback(sprite);
    }
}
