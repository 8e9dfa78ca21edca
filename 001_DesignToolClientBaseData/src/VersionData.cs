/*
 * Plain data holders: VersionData is one list entry, and LastVersionInfo is what GetLastVersion
 * returns.
 */
using System;

namespace DesignTool.Client.BaseData
{
    public class VersionData
    {
        /// <summary>
        /// These defaults remain when the list file omits an attribute.
        /// </summary>
        public string Name = "";
        public int Version = 0;
        public long Size = 0;
        public string Path = "";
        public long UpdateDateTicks = 0;

        // 다운로드 현재 사이즈
        public volatile int CurDownSize = 0;
    }

    public class LastVersionInfo
    {
        public int Version = 0;
        public int Count = 0;
        public long UpdateDateTicks = 0;
    }
}
