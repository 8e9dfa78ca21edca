/*
 * Loads a background music clip from the track's own bundle file, the track name plus .ab in main
 * storage, and releases the bundle right after taking the clip.
 */
using UnityEngine;

public class AssetBundleBgm 
{
    public const string bgm_resource = "bgm_resource";

    public AudioClip GetBgm( string _bgmName)
    {
        AssetBundle assetBundle = AssetBundle.LoadFromFile(GetAssetFullPath(_bgmName));
        if (null == assetBundle)
            return null;

        AudioClip bgm = (AudioClip)assetBundle.LoadAsset(bgm_resource);
        assetBundle.Unload(false);
        return bgm;
    }

    string GetAssetFullPath(string _bgmName)
    {
        return System.IO.Path.Combine(CommonDefine.GetMainStoragePath(), _bgmName + ".ab");
    }
}
