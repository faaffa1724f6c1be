/*
 * Looks up block textures by block name, size and texture slot. TextureDictionary holds an
 * inspector-filled array of PartialsGroup entries, each with one BlockPartials set per
 * TextureSize. GetPartial calls GetPartials to find the group, then PartialsGroup.Get to pick the
 * size, then switches on TextureName to return one Texture2D. GetTextureFrameName turns an index
 * from 0 to 3 into the matching frame slot name, so callers can step through frames by number.
 */
using UnityEngine;

public enum TextureName
{
    main,
    grass,
    top,
    bottom,
    left,
    right,
    frame0,
    frame1,
    frame2,
    frame3
}

public enum TextureSize
{
    /// <summary>
    /// Each value equals its pixel size, so casting to int gives the size, for example
    /// (int)TextureSize.x64 is 64.
    /// </summary>
    x32 = 32,
    x64 = 64,
    x128 = 128, 
    x256 = 256,
    x512 = 512
}

[System.Serializable]
public struct BlockPartials
{
    public Texture2D main;
    public Texture2D grass;
    public Texture2D top;
    public Texture2D bottom;
    public Texture2D left;
    public Texture2D right;
    public Texture2D frame0;
    public Texture2D frame1;
    public Texture2D frame2;
    public Texture2D frame3;
}

[System.Serializable]
public struct PartialsGroup
{
    public string blockName;
    public BlockPartials size32;
    public BlockPartials size64;
    public BlockPartials size128;
    public BlockPartials size256;
    public BlockPartials size512;

    /// <summary>
    /// Any value without its own case, including x128 itself or an int cast outside the enum, falls
    /// to the default and returns size128.
    /// </summary>
    public BlockPartials Get(TextureSize size = TextureSize.x128)
    {

        switch (size)
        {
            case TextureSize.x32:
                return size32;
            case TextureSize.x64:
                return size64;
            case TextureSize.x256:
                return size256;
            case TextureSize.x512:
                return size512;
            default:
                return size128;
        }

    }

}

[System.Serializable]
public struct Textures
{
    public string key;
    public TextureName name;
    public Texture2D texture;
    public Sprite sprite;
}

public class TextureDictionary : MonoBehaviour
{
    public PartialsGroup[] partials;

    /// <summary>
    /// When the key matches no group, GetPartials returns a default struct, so every slot here
    /// comes back null rather than throwing.
    /// </summary>
    public Texture2D GetPartial(string key, TextureName name, TextureSize size = TextureSize.x128)
    {
        BlockPartials blockpartials = GetPartials(key, size);
        switch (name)
        {
            case TextureName.main:
                return blockpartials.main;
            case TextureName.grass:
                return blockpartials.grass;
            case TextureName.top:
                return blockpartials.top;
            case TextureName.bottom:
                return blockpartials.bottom;
            case TextureName.left:
                return blockpartials.left;
            case TextureName.right:
                return blockpartials.right;
            case TextureName.frame0:
                return blockpartials.frame0;
            case TextureName.frame1:
                return blockpartials.frame1;
            case TextureName.frame2:
                return blockpartials.frame2;
            case TextureName.frame3:
                return blockpartials.frame3;
            default:
                return blockpartials.main;
        }
    }

    public BlockPartials GetPartials(string key, TextureSize size = TextureSize.x128)
    {
        // Linear scan in array order, so with duplicate block names only the first matching group
        // is ever used.
        foreach (var partial in partials)
        {
            if (key == partial.blockName)
                return partial.Get(size);
        }
       
        // A new BlockPartials has all ten texture fields null.
        return new BlockPartials();
    }

    public TextureName GetTextureFrameName(int i)
    {
        // Only 0 to 3 map to their own frames; any other index, such as 5 or -1, returns frame0.
        switch (i)
        {
            case 0:
                return TextureName.frame0;
            case 1:
                return TextureName.frame1;
            case 2:
                return TextureName.frame2;
            case 3:
                return TextureName.frame3;
            default:
                return TextureName.frame0;
        }
    }
}
