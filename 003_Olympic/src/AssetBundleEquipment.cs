/*
 * Reads equipment assets either from per-item bundles, equip<id>.ab, or from per-sport default
 * bundles named equip plus the sport name, all in main storage. Both lookups open the bundle, load
 * the named asset only if the bundle contains it, and unload the bundle while keeping loaded
 * assets. The result comes back as object for the caller to cast; the texture helpers cast it with
 * as.
 */
using UnityEngine;
using Olympic.Common;
public class AssetBundleEquipment
{
    /// <summary>
    /// Asset names looked up inside equipment bundles.
    /// </summary>
    public const string image_resource  = "image_resource";
    public const string equip_resource  = "equip";
    public const string ball_resource   = "ball";
    public const string strikezone_resource = "strikezone";
    public const string pocketBall_resource = "pocketball";
    public const string arrow_resources = "arrow";
    public const string particle_resource1 = "particle1";
    public const string particle_resource2 = "particle2";
    public const string golf_particle_resource = "golf_particle";
    public const string tennis_particle_resource = "tennis_particle";

    public Texture2D GetTexImage(int _assetId)
    {
        return GetAssetObject(_assetId, AssetBundleEquipment.image_resource) as Texture2D;
    }

    public Texture2D GetDefaultTexImage(eSport _game)
    {
        return GetDefaultAssetObject(_game, AssetBundleEquipment.image_resource) as Texture2D;
    }
    

    public object GetAssetObject(int _assetId, string _asset)
    {
        AssetBundle assetBundle = AssetBundle.LoadFromFile(GetAssetFullPath(_assetId));
        if (null == assetBundle)
            return null;

        Object obj = null;
        // Checking Contains first means a missing name yields null without a load attempt.
        if (assetBundle.Contains(_asset))
        {
            obj = assetBundle.LoadAsset(_asset);
        }

        assetBundle.Unload(false);
        return obj;
    }

    public object GetDefaultAssetObject(eSport _game, string _asset)
    {
        AssetBundle assetBundle = AssetBundle.LoadFromFile(GetDefaultAssetFullPath(_game));
        if (null == assetBundle)
            return null;

        Object obj = null;
        if (assetBundle.Contains(_asset))
        {
            obj = assetBundle.LoadAsset(_asset);
        }

        assetBundle.Unload(false);
        return obj;
    }

    public string GetAssetFullPath(int _assetId)
    {
        return System.IO.Path.Combine(CommonDefine.GetMainStoragePath(), GetAssetFileName(_assetId));
    }

    public string GetDefaultAssetFullPath(eSport _game)
    {
        return System.IO.Path.Combine(CommonDefine.GetMainStoragePath(), GetDefaultAssetFileName(_game));
    }

    public static string GetAssetFileName(int _assetId)
    {
        // Example: id 7 gives equip7.ab.
        return equip_resource + _assetId + ".ab";
    }
    public static string GetDefaultAssetFileName(eSport _game)
    {
        // The enum is concatenated by its member name, so a default bundle is named equip followed
        // by that name and .ab.
        return equip_resource + _game + ".ab";
    }
}
