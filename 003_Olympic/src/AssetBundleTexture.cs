/*
 * Loads one texture from a bundle file named after the texture plus ".ab" under the main storage
 * path. The bundle is unloaded with false after the load, so the returned texture stays usable.
 */
using UnityEngine;
using System.IO;

public class AssetBundleTexture
{
    public const string texture_resource = "texture_resource";
    public AssetBundleTexture()
    {
    }

    public Texture GetTexure(string _textureName)
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(GetAssetFullPath(_textureName));

        if ((null == bundle))
            return null;

        Texture asset = (Texture)bundle.LoadAsset(texture_resource);
        bundle.Unload(false);

        return asset;
    }

    private string GetAssetFullPath(string _textureName)
    {
        return Path.Combine(CommonDefine.GetMainStoragePath(), _textureName + ".ab");
    }
}
