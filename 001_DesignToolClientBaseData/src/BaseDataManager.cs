/*
 * Keeps versioned data files as .xts files in a local folder, with their version list in
 * XmlList.xts handled by the base class. DataPatch stores new serialized XML for one entry, passes
 * it to OnLoadData, then records the new version. LoadDatas replays every listed entry through
 * OnLoadData. GetLastVersion reports the highest Version and how many entries share it. Subclasses
 * override OnLoadData to consume the XML.
 */
using System;
using System.IO;
using System.Xml;
using BraveRix;

namespace DesignTool.Client.BaseData
{
    /// <summary>
    /// 로컬 폴더 버전 정보 관리
    /// </summary>
    public class BaseDataManager : BaseVersionManager
    {
        /// <summary>
        /// 버전관리 생성.
        /// </summary>
        /// <param name="path">로컬 폴더 위치</param>
        public BaseDataManager(string path)
            : base(path, "XmlList.xts")
        {
        }

        public void DataPatch(VersionData updateVersion, string xmlSerializeData)
        {
            // Path always ends with "/", so Path "C:/data/" and name "Items" give
            // "C:/data/items.xts".
            string baseDataFilepath = Path + updateVersion.Name.ToLower() + ".xts";

            Galnevex_Xts.XmlToXts(xmlSerializeData, baseDataFilepath);

            // The in-memory XML string is parsed here rather than reading the file back.
            using (XmlReader reader = XmlReader.Create(new StringReader(xmlSerializeData)))
            {
                OnLoadData(updateVersion, reader);
            }

            // Runs only after the file write and OnLoadData return, since exceptions from those
            // are not caught here, so the list is not updated if either throws.
            VersionDataUpdate(updateVersion);
        }

        public override LastVersionInfo GetLastVersion()
        {
            LastVersionInfo result= new LastVersionInfo();
            result.Count=0;
            result.Version=0;

            // Example: versions 3, 5, 5 give Version 5 and Count 2. An empty list gives 0 and 0.
            foreach (var verData in VersionDatas)
            {
                if (result.Version <verData.Version)
                    result.Version= verData.Version;
            }

            // 가장 최신버전 카운트
            foreach (var verData in VersionDatas)
            {
                if (result.Version == verData.Version)
                    result.Count++;
            }

            return result;
        }

        /// <summary>
        /// 로컬 데이터 로딩.
        /// </summary>
        public void LoadDatas()
        {
            if (VersionDatas != null && VersionDatas.Count > 0)
            {
                foreach (VersionData data in VersionDatas)
                {
                    // A failure on one entry is caught, and the loop goes on with the next entry.
                    try
                    {
                        string baseDataFilepath = Path + data.Name.ToLower() + ".xts";

                        using (XmlReader reader = Galnevex_Xts.XtsToXmlReader(baseDataFilepath))
                        {
                            OnLoadData(data, reader);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // Set even when the list is empty or some entries failed to load.
            this.IsLoaded = true;
        }

        /// <summary>
        /// Does nothing by default.
        /// </summary>
        public virtual void OnLoadData(VersionData versionData, XmlReader reader)
        {

        }
    }
}
