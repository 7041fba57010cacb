// Stand-in for the Facebook plugin's user type (global namespace): a graph user (id, name,
// picture) whose profile image loads as a blank texture on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FB_ProfileImageSize
{
    square50x50,
    Width128_Height128,
}

public class FB_UserInfo
{
    readonly Dictionary<FB_ProfileImageSize, Texture2D> images = new Dictionary<FB_ProfileImageSize, Texture2D>();

    public FB_UserInfo(IDictionary<string, object> data)
    {
        Id = (string)data["id"];
        Name = (string)data["name"];
        object picture;
        if (data.TryGetValue("picture", out picture))
            PictureUrl = (string)((IDictionary<string, object>)((IDictionary<string, object>)picture)["data"])["url"];
    }

    public string Id { get; private set; }
    public string Name { get; private set; }
    public string PictureUrl { get; private set; }

    public event Action<FB_UserInfo> OnProfileImageLoaded;

    public void LoadProfileImage(FB_ProfileImageSize size)
    {
        EngineLoop.Later(() =>
        {
            int side = size == FB_ProfileImageSize.square50x50 ? 50 : 128;
            // The texture is only named after PictureUrl, and that URL is never requested, so
            // images of different users differ by name alone.
            images[size] = new Texture2D(side, side) { name = PictureUrl };
            if (OnProfileImageLoaded != null)
                OnProfileImageLoaded(this);
        });
    }

    public Texture2D GetProfileImage(FB_ProfileImageSize size)
    {
        Texture2D image;
        return images.TryGetValue(size, out image) ? image : null;
    }
}
