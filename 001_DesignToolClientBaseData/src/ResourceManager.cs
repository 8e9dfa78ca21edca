/*
 * Tracks resource entries in ResourceList.xts. A patch only records the entry in the list. The
 * latest entries are judged by UpdateDateTicks, not Version.
 */
using System;

namespace DesignTool.Client.BaseData
{
    public class ResourceManager : BaseVersionManager
    {
        /// <summary>
        /// 버전관리 생성.
        /// </summary>
        /// <param name="path">로컬 폴더 위치</param>
        public ResourceManager(string path)
            : base(path, "ResourceList.xts")
        {
        }

        public void DataPatch(VersionData updateVersion)
        {
            VersionDataUpdate(updateVersion);
        }

        public override LastVersionInfo GetLastVersion()
        {
            LastVersionInfo result = new LastVersionInfo();
            result.Count = 0;
            // Starts 100 years back so real timestamps win. Ticks 10, 20, 20 give 20 and Count 2.
            // An empty list gives Count 0.
            result.UpdateDateTicks = DateTime.UtcNow.AddYears(-100).Ticks;

            foreach (var verData in VersionDatas)
            {
                if (result.UpdateDateTicks < verData.UpdateDateTicks)
                    result.UpdateDateTicks = verData.UpdateDateTicks;
            }

            // 가장 최신버전 카운트
            foreach (var verData in VersionDatas)
            {
                // Uses exact tick equality.
                if (result.UpdateDateTicks == verData.UpdateDateTicks)
                    result.Count++;
            }

            return result;
        }
    }
}
