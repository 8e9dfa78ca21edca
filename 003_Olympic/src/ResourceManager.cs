/*
 * Downloads a list of patch files, stores them under the main storage path and records the
 * resulting resource version. ProcessPatch fills a queue and starts a chain of steps. PatchFile
 * asks WWWManager to load the file at the head of the queue, and CallbackLoadComplete saves it,
 * unpacking .zip archives. NextFile then removes that file and PatchFile runs again until the
 * queue is empty. At that point EndPatch writes the new version to a small text file and calls the
 * caller's delegate, while PatchProcess and IsPatching report progress from the same queue.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

//============
// Management
//============

public class ResourceManager
{
    private const string playerprefs_resourceversion = "rv";
    private const string ext_zip = ".zip";
    public const string ext_xts = ".xts";
    public const string ext_xml = ".xml";

    #region singleton
    private static ResourceManager m_instance = null;
    #endregion

    #region member
    private BraveRix.eServerType m_serverType = BraveRix.eServerType.eServerType_Real;

    private int m_iCurrentPatchVersion = 0;
    private int m_iPatchFileCount = 0;
    /// <summary>
    /// The head of this queue is the file currently being loaded or saved; it is removed only after
    /// a successful save, so the remaining count drives PatchProcess.
    /// </summary>
    private Queue<string> m_qPatchFiles;

    private bool m_isPatching = false;

    private int m_iResourceVersion = 0;

    /// <summary>
    /// Checked by GetCacheData before the disk is read; keys are the paths passed to that method.
    /// </summary>
    private Dictionary<string, byte[]> m_dictXtsCache = new Dictionary<string, byte[]>();

    //리소스 타임아웃체크 사용여부
    public const bool _ResourceTimeOutCheck = true;
    //리소스 타임 아웃 제한시간(초단위)           
    public const int _ResourceTimeoutLimit = 29;
    #endregion

    #region Delegate
    // response files complete
    public delegate void delegateProcessEnd();
    /// <summary>
    /// Stored by ProcessPatch and invoked by EndPatch once the queue is empty, which happens
    /// immediately when files is empty.
    /// </summary>
    delegateProcessEnd m_callback = null;
    #endregion

    #region public interface
    //
    // construct
    public ResourceManager()
    {
        // Reads the saved version at construction, so ResourceVersion is valid before any patch
        // runs; with no version file it starts at 0.
        LoadVersionFile();
    }

    public static ResourceManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ResourceManager();
            }

            return m_instance;
        }
    }

    public void ResetVersion()
    {
        // Resets only the in-memory value; the version file keeps its old contents until EndPatch
        // writes again.
        m_iResourceVersion = 0;
    }

    //
    // start patch-process
    public void ProcessPatch(BraveRix.eServerType serverType,
                             int patchVersion,
                             string[] files,
                             delegateProcessEnd callback)
    {
        m_serverType = serverType;

        m_iCurrentPatchVersion = patchVersion;

        m_callback = callback;

        // The total is kept separately because the queue shrinks as files finish, and PatchProcess
        // divides by it.
        m_iPatchFileCount = files.Length;

        m_qPatchFiles = new Queue<string>(files);

        StartPatch();
    }

    public byte[] GetCacheData(string filePath)
    {
        byte[] buffer = null;
        if (m_dictXtsCache.TryGetValue(filePath, out buffer))
        {
            // 캐쉬 컨텐츠를 복사하여 리턴
            byte[] copyBuffer = new byte[buffer.Length];
            System.Array.Copy(buffer, copyBuffer, buffer.Length);
            return copyBuffer;
        }
        else
        {
            // On a cache miss the file is read from disk relative to the main storage path on
            // every call and is not added to the cache.
            return File.ReadAllBytes(Path.Combine(CommonDefine.GetMainStoragePath(), filePath));
        }
    }
    #endregion

    #region private method
    private void LoadVersionFile()
    {
        string filePath = GetVersionFilePath();
        if (File.Exists(filePath))
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            // The file holds the version as decimal text; Convert.ToInt32 throws FormatException
            // if the content is not a number.
            m_iResourceVersion = System.Convert.ToInt32(Utility.ToString(bytes));
        }
        else
        {
            m_iResourceVersion = 0;
        }
    }

    private void SaveVersionFile()
    {
        string filePath = GetVersionFilePath();
        byte[] bytes = Utility.ToByteArray(System.Convert.ToString(m_iResourceVersion));

        // FileMode.Create truncates an existing file, so it ends up holding only the latest
        // version text.
        FileStream fs = new FileStream(filePath, FileMode.Create);
        if (fs != null)
        {
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
        }
    }

    public void MovedBackCurrentWWWObject()
    {
        if (m_qPatchFiles != null)
        {
            if (m_qPatchFiles.Count > 0)
            {
                // Moves the current head to the back so a different file is tried next, cancels
                // all pending loads, then restarts with the new head; the count is unchanged, so
                // PatchProcess does not move.
                string filePath = m_qPatchFiles.Dequeue();
                m_qPatchFiles.Enqueue(filePath);

                WWWManager.Instance.StopAllLoadWWW();
                PatchFile();
            }
        }
    }

    private void PatchFile()
    {
        if (m_qPatchFiles.Count > 0)
        {
            // Peek rather than Dequeue: the file stays at the head until its bytes are saved, so a
            // failed save leads to the same file being loaded again.
            string filePath = m_qPatchFiles.Peek();
            WWWManager.Instance.LoadWWWAsync(filePath, CallbackLoadComplete);
        }
        else
        {
            EndPatch();
        }
    }

    private void NextFile()
    {
        if (m_qPatchFiles.Count == 0)
        {
            EndPatch();
        }
        else
        {
            // Removes the file just saved; the PatchFile call that follows in CallbackLoadComplete
            // then starts the next file or ends the patch.
            m_qPatchFiles.Dequeue();
        }
    }

    private void StartPatch()
    {
        if (m_qPatchFiles.Count == 0)
        {
            EndPatch();
            return;
        }

        m_isPatching = true;

        PatchFile();
    }

    //
    // end patch-process
    private void EndPatch()
    {
        m_isPatching = false;

        // The new version is recorded even when the file list was empty, because StartPatch calls
        // EndPatch directly in that case.
        m_iResourceVersion = m_iCurrentPatchVersion;

        SaveVersionFile();

        if (m_callback != null)
        {
            m_callback();
        }
    }

    private bool SaveCurrentPatchFile(byte[] bytes)
    {
        // The head of the queue is the file whose bytes were just loaded.
        string url = m_qPatchFiles.Peek();

        string fileName = Path.GetFileName(url);

        bool isSuccess = false;

        string extension = Path.GetExtension(url);
        // Zip archives are unpacked entry by entry into storage, keeping each entry's
        // sub-directory; any other file is written whole under its bare file name.
        if (extension == ResourceManager.ext_zip)
        {
            MemoryStream ms = new MemoryStream(bytes);

            using (ZipInputStream s = new ZipInputStream(ms))
            {
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string subDirName = Path.GetDirectoryName(theEntry.Name);
                    string fileName2 = Path.GetFileName(theEntry.Name);

                    string storagePath = CommonDefine.GetMainStoragePath();
                    string path = storagePath;
                    path = Path.Combine(path, subDirName);
                    path = Path.Combine(path, fileName2);

                    // Entries whose combined path resolves outside storage, for example a name
                    // with ".." segments, are skipped.
                    if (!IsInsideFolder(storagePath, path))
                    {
                        continue;
                    }

                    // The sub-directory is created even for directory entries, which are then
                    // skipped below because they have no content to write.
                    if (subDirName.Length > 0)
                    {
                        Directory.CreateDirectory(Path.Combine(storagePath, subDirName));
                    }

                    if (theEntry.IsDirectory || fileName2.Length == 0)
                    {
                        continue;
                    }

                    using (FileStream streamWriter = File.Create(path))
                    {
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            // Copies the current entry in chunks of up to 2048 bytes until Read
                            // returns 0 at the end of that entry.
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }

            isSuccess = true;
        }
        else
        {
            string path = CommonDefine.GetMainStoragePath();
            path = Path.Combine(path, fileName);

            try
            {
                FileStream fs = new FileStream(path, FileMode.Create);
                if (fs != null)
                {
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Close();
                }

                isSuccess = true;
            }
            catch
            {
                isSuccess = false;
            }
        }

        return isSuccess;
    }

    private static bool IsInsideFolder(string baseFolder, string path)
    {
        // Both paths are made absolute and the root gets a trailing separator, so with root /data
        // a path /data2/x fails the prefix test while /data/x passes.
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(root, System.StringComparison.Ordinal);
    }

    private string GetVersionFilePath()
    {
        string fileName = GetVersionFileName();

        string filePath = CommonDefine.GetMainStoragePath();
        filePath = Path.Combine(filePath, fileName);

        return filePath;
    }

    private string GetVersionFileName()
    {
        return ResourceManager.playerprefs_resourceversion;
    }

    //
    // called by callback
    private void CallbackLoadComplete(WWWManager.WWWObject wwwObject)
    {
        // After a successful load, a saved file is dequeued and the next one started; if saving
        // failed, PatchFile loads the same head again, and a failed load starts nothing further.
        if (WWWManager.IsSuccessWWWObject(wwwObject))
        {
            if (SaveCurrentPatchFile(wwwObject.www.bytes) == true)
            {
                NextFile();
            }

            PatchFile();
        }
    }
    #endregion
    #region property
    public int ResourceVersion
    {
        get
        {
            return m_iResourceVersion;
        }
    }

    public bool IsPatching
    {
        get
        {
            return m_isPatching;
        }
    }

    public float PatchProcess
    {
        get
        {
            if (m_iPatchFileCount == 0)
            {
                return 1.0f;
            }

            // Gives the fraction of files finished: for example, 4 files with 1 left gives 1 - 1/4
            // = 0.75, and an empty file list reports 1.
            return (1.0f - ((float)m_qPatchFiles.Count / (float)m_iPatchFileCount));
        }
    }
    #endregion
}
