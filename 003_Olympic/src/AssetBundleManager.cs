/*
 * Loads images, sounds and character prefabs by joining fixed resource folders with a name or a
 * zero-padded index and calling Resources.Load. The result is null when nothing of the requested
 * type is at that path. One lazily created instance owns one loader of each asset bundle kind.
 * CompressToZip packs a single file into a new zip archive.
 */
using System;
using System.IO;
using Olympic.Common;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class AssetBundleManager
{
    public const string EQUIPMENT_IMG_PATH = "Equipment/image/";
    public const string EQUIPMENT_MAP_PATH = "Equipment/map/";
    public const string NATIONAL_ANTHEM_SOUND_PATH = "Sound/NATIONAL_ANTHEM/";
    public const string PROFILE_IMGAE_PATH = "UI/Textures/Temp_Profile/";
    public const string FLAG_IMGAE_PATH = "UI/Textures/Flags/";
    public const string EYECATCH_IMAGE_PATH = "UI/Textures/Eyecatch";
    public const string FONT_PATH = "UI/Fonts";
    /// <summary>
    /// The sport name is used twice: ("A", "B") gives "Character/A/Prefab/A_B".
    /// </summary>
    public const string CHARACTER_PAHT_FORMAT = "Character/{0}/Prefab/{0}_{1}";

    private static AssetBundleManager m_instance;

    private AssetBundleCharacter m_assetBundleCharacter = new AssetBundleCharacter();
    private AssetBundleEquipment m_assetBundleEquipment = new AssetBundleEquipment();
    private AssetBundleNpc m_assetBundleNpc = new AssetBundleNpc();
    private AssetBundleBgm m_assetBundleBgm = new AssetBundleBgm();
    private AssetBundleHotDeal m_assetBundleHotDeal = new AssetBundleHotDeal();
    private AssetBundleTexture m_assetBundleTexture = new AssetBundleTexture();

    /// <summary>
    /// Created on first access and reused, so each loader field is created only once, together with
    /// it.
    /// </summary>
    public static AssetBundleManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new AssetBundleManager();

            return m_instance;
        }
    }

    public AssetBundleCharacter CharacterAsset
    {
        get
        {
            return m_assetBundleCharacter;
        }
    }

    public AssetBundleEquipment EquipmentAsset
    {
        get
        {
            return m_assetBundleEquipment;
        }
    }

    public AssetBundleNpc NpcAsset
    {
        get
        {
            return m_assetBundleNpc;
        }
    }

    public AssetBundleBgm BgmAsset
    {
        get
        {
            return m_assetBundleBgm;
        }
    }

    public AssetBundleHotDeal HotDealAsset
    {
        get
        {
            return m_assetBundleHotDeal;
        }
    }

    public AssetBundleTexture TextureAsset
    {
        get
        {
            return m_assetBundleTexture;
        }
    }

    public Texture2D GetEquipmentImg(string assetId)
    {
        // Path.Combine adds no extra separator because the folder constant already ends with '/'.
        string resPath = Path.Combine(EQUIPMENT_IMG_PATH, assetId);
        return Resources.Load(resPath) as Texture2D;
    }

    public Texture2D GetEquipmentMap(string assetId, string addStr="")
    {
        // The suffix is appended directly to the id: ("A1", "_s") loads "Equipment/map/A1_s", and
        // the default empty suffix loads "Equipment/map/A1".
        string resPath = Path.Combine(EQUIPMENT_MAP_PATH, string.Format("{0}{1}", assetId, addStr));
        return Resources.Load(resPath) as Texture2D;
    }

    public Texture2D GetProfileImage(int _imageIndex)
    {
        // The 00 format pads to at least two digits: 3 gives "Profile03", 12 gives "Profile12" and
        // 123 stays "Profile123".
        string fileName = string.Format("Profile{0:00}", _imageIndex);
        string resPath = Path.Combine(PROFILE_IMGAE_PATH, fileName);
        return Resources.Load(resPath) as Texture2D;
    }

    public Texture2D GetProfileImage()
    {
        string resPath = Path.Combine(PROFILE_IMGAE_PATH, "IconUser");
        return Resources.Load(resPath) as Texture2D;
    }

    public Texture2D GetFlagImage(string _imageName)
    {
        string resPath = Path.Combine(FLAG_IMGAE_PATH, _imageName);
        return Resources.Load(resPath) as Texture2D;
    }

    public Texture2D GetEyecatchImage(int _imageIndex)
    {
        // The folder constant has no trailing slash, so the format adds one: 5 loads
        // "UI/Textures/Eyecatch/Eyecatch_05".
        return Resources.Load(string.Format("{0}/Eyecatch_{1:00}", EYECATCH_IMAGE_PATH, _imageIndex)) as Texture2D;
    }

    public AudioClip GetNationalAnthemSound(string national)
    {
        // Two names are redirected to another country's clip before the lookup. Every other name
        // passes through unchanged.
        switch (national)
        {
            case "BRITISH-VIRGIN-ISLANDS":
                national = "UNITED-KINGDOM-OF-GREAT-BRITAIN-AND-NORTHERN-IRELAND";
                break;
            case "GREECE":
                national = "CYPRUS";
                break;
        }

        // Upper-casing means "france" and "FRANCE" load the same clip, INGAME_ANTHEM_FRANCE. A
        // null name throws here.
        string soundFileName = string.Format("INGAME_ANTHEM_{0}", national.ToUpper());
        string soundPath = Path.Combine(NATIONAL_ANTHEM_SOUND_PATH, soundFileName);
        return Resources.Load(soundPath) as AudioClip;
    }

    public GameObject GetCharacter(string _sportName, string _objectName)
    {
        string characterPath = string.Format(CHARACTER_PAHT_FORMAT, _sportName, _objectName);
        return Resources.Load(characterPath) as GameObject;
    }

    public void CompressToZip(string _filePath, string _outFilePath)
    {
        // A missing source file returns quietly without creating an archive.
        if (!System.IO.File.Exists(_filePath))
            return ;

        // The output folder is created first because FileStream does not create missing
        // directories.
        string dirPath = Path.GetDirectoryName(_outFilePath);
        if (!Directory.Exists(dirPath))
            Directory.CreateDirectory(dirPath);

        // 파일에다가 저장
        Stream fsOut = new FileStream(_outFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);

        ZipOutputStream zipOut = new ZipOutputStream(fsOut);

        // The entry is named after the source file alone, so the archive holds one file at its
        // root with no folder path.
        ZipEntry ent = new ZipEntry(Path.GetFileName(_filePath)); 

        FileStream file = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.None);
        byte[] fileBytes = new byte[file.Length];
        file.Read(fileBytes, 0, fileBytes.Length);
        file.Close();

        ent.Size = fileBytes.Length;
        ent.DateTime = System.DateTime.Now;

        zipOut.PutNextEntry(ent);
        zipOut.Write(fileBytes, 0, fileBytes.Length);

        //반드시 닫아준다 
        zipOut.Close(); 
        // The zip stream is closed first so it can finish the archive's central directory before
        // the file stream underneath is closed.
        fsOut.Close();
    }

}
