/*
 * Loads a hot-deal texture from hotdeal_<id>.ab in main storage. The prefix constant is also the
 * asset name inside the bundle, and the bundle is unloaded right after.
 */
using UnityEngine;

public class AssetBundleHotDeal 
{
    public const string hotdeal_resource = "hotdeal_";

    public Texture2D GetHotDealImage(int _assetId)
    {
        AssetBundle assetBundle = AssetBundle.LoadFromFile(GetAssetFullPath(_assetId));
        if (null == assetBundle)
            return null;

        Texture2D image = assetBundle.LoadAsset(hotdeal_resource) as Texture2D;
        assetBundle.Unload(false);
        return image;
    }

    string GetAssetFullPath(int _assetId)
    {
        return System.IO.Path.Combine(CommonDefine.GetMainStoragePath(), hotdeal_resource + _assetId + ".ab");
    }
}
