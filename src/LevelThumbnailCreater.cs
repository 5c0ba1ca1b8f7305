using System;
using UnityEngine;

/// <summary>
/// Makes the small board pictures of the level list.
/// </summary>
public class LevelThumbnailCreater : MonoBehaviour
{
    public static LevelThumbnailCreater instance
    {
        get { throw new NotImplementedException(); }
    }

    // Builds (or reuses) the thumbnail of a board and hands it to callback.
    public void FetchThumbnail(string queue, int mapSize, bool useCache, Action<Sprite> callback)
    {
        throw new NotImplementedException();
    }
}
