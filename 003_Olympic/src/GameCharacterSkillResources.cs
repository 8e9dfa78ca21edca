/*
 * Loads and caches skill icon textures per asset ID from asset bundle files under the main storage
 * path. Instance reuses a scene object or creates one. GetFullSizeTexture fills a lazily created
 * cache entry on the first request, and OnDestroy drops all cached references.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Skill icon resources.
/// </summary>
public class GameCharacterSkillResources : MonoBehaviour {
	public const string icon_resource = "Skill";

	public static GameCharacterSkillResources Instance {
		get {
			// 현재 인스턴스가 존재하지 않는다면, 초기화 합니다.
			if(instance == null) {
				instance = FindObjectOfType(typeof(GameCharacterSkillResources)) as GameCharacterSkillResources;				
				// instance가 여전히 null인 경우, 싱글 톤 게임 개체를 만듭니다.
				if(instance == null) {
					GameObject g = new GameObject("_GameCharacterSkillResources");					
					instance = g.AddComponent<GameCharacterSkillResources>();					
				}
			}
			
			return instance;
		}
	}

    private class GameCharacterSkillResource
    {
        public Texture2D icon;
        public GameObject effect;
    }


	private static GameCharacterSkillResources instance = null;
    /// <summary>
    /// GetResources adds entries empty, and their icon is set on the first successful load.
    /// </summary>
    private Dictionary<int, GameCharacterSkillResource> m_dictResources = new Dictionary<int, GameCharacterSkillResource>();

	private void OnDestroy()
	{
        foreach (var pair in m_dictResources)
        {
            pair.Value.icon = null;
            pair.Value.effect = null;
        }
        m_dictResources.Clear();
	}


    public Texture2D GetFullSizeTexture(int assetID)
    {
        GameCharacterSkillResource resources = GetResources(assetID);

        if (resources.icon != null)
        {
            return resources.icon;
        }

        // On a cache miss the bundle at GetAssetFullPath is opened. If it cannot be loaded, null
        // is returned and the entry keeps a null icon, so the next call tries again.
        AssetBundle ab = AssetBundle.LoadFromFile(GetAssetFullPath(assetID));
        if (ab == null) return null;

        resources.icon = (Texture2D)ab.LoadAsset(icon_resource);
        // Unload(false) releases the bundle but keeps the loaded texture alive, so the cached
        // reference stays valid.
        ab.Unload(false);
		
        return resources.icon;
    }

    private GameCharacterSkillResource GetResources(int assetID)
    {
        if (!m_dictResources.ContainsKey(assetID))
        {
            m_dictResources.Add(assetID, new GameCharacterSkillResource());
        }

        return m_dictResources[assetID];
    }

    private string GetAssetFullPath(int assetID)
    {
        return Path.Combine(CommonDefine.GetMainStoragePath(), GetAssetFileName(assetID));
    }

    public static string GetAssetFileName(int assetID)
    {
        // For example, asset ID 12 maps to the file name Skill_12.ab.
        return "Skill_" + assetID + ".ab";
    }
}
