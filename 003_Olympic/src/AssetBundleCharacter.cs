/*
 * Loads a character's full image or head image from the bundle file character<id>.ab in main
 * storage. Each call opens the bundle, takes one texture and unloads the bundle while keeping the
 * texture.
 */
using UnityEngine;

public class AssetBundleCharacter 
{
    public const string image_resource          = "image_resource";
    public const string image_head_resource     = "image_head_resource";


    public Texture2D GetTexImage(int _assetId)
    {
        AssetBundle assetBundle = AssetBundle.LoadFromFile(GetAssetFullPath(_assetId));
        if (null == assetBundle)
            return null;

        // The as cast returns null when the asset is missing or is not a texture.
        Texture2D image = assetBundle.LoadAsset(image_resource) as Texture2D;
        assetBundle.Unload(false);
        return image;
    }

    public Texture2D GetTexHeadImage(int _assetId)
    {
        AssetBundle assetBundle = AssetBundle.LoadFromFile(GetAssetFullPath(_assetId));
        if (null == assetBundle)
            return null;

        Texture2D image = assetBundle.LoadAsset(image_head_resource) as Texture2D;
        assetBundle.Unload(false);
        return image;
    }

    
    string GetAssetFullPath(int _assetId)
    {
        return System.IO.Path.Combine(CommonDefine.GetMainStoragePath(), GetAssetFileName(_assetId));
    }
    public static string GetAssetFileName(int _assetId)
    {
        // Example: asset id 12 gives character12.ab.
        return "character"+_assetId + ".ab";
    }
}
