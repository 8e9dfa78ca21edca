/*
 * Loads an NPC's image or win voice from its own bundle file, found under the main storage path by
 * numeric id; for example, id 7 gives "npc7.ab". Each call opens the bundle, loads one named asset
 * and unloads the bundle with false, which keeps that asset usable. It returns null when the file
 * cannot be loaded.
 */
using System.IO;
using UnityEngine;

public class AssetBundleNpc
{
    public const string image_resource = "image_resource";
    public const string win_voice_resource = "win_voice";

    public AssetBundleNpc()
    {
    }

    public Texture2D GetTexImage(int _assetId)
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(GetAssetFullPath(_assetId));
        if ((null == bundle))
            return null;

        Texture2D asset = (Texture2D)bundle.LoadAsset(image_resource);
        bundle.Unload(false);

        return asset;
    }

    public AudioClip GetWinVoice(int _assetId)
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(GetAssetFullPath(_assetId));
        if ((null == bundle))
            return null;

        AudioClip asset = (AudioClip)bundle.LoadAsset(win_voice_resource);
        bundle.Unload(false);

        return asset;
    }

    private string GetAssetFullPath(int _assetId)
    {
        return Path.Combine(CommonDefine.GetMainStoragePath(), GetAssetFileName(_assetId));
    }

    public static string GetAssetFileName(int _assetId)
    {
        return "npc" + _assetId + ".ab";
    }

}
