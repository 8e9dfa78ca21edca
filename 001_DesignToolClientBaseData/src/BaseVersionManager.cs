/*
 * Base for managers that keep a list of named entries, each with a version, size, path and
 * timestamp, stored in a list file inside a local folder. The constructor ends the folder path
 * with "/" and reads the list file at once, so VersionDatas is filled before any derived
 * constructor body runs. VersionDataUpdate merges one entry by Name and rewrites the whole list
 * file through _WriteVersionInfos. Subclasses supply GetLastVersion and set IsLoaded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using BraveRix;

namespace DesignTool.Client.BaseData
{
    /// <summary>
    /// 로컬 폴더 버전 정보 관리
    /// </summary>
    public abstract class BaseVersionManager
    {
        /// <summary>
        /// 로컬 폴더 위치
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// 로컬 버전 리스트 파일명
        /// </summary>
        public string ListFileName { get; private set; }

        /// <summary>
        /// 로컬 버전 정보
        /// </summary>
        public List<VersionData> VersionDatas { get; private set; }

        /// <summary>
        /// 로딩 완료 여부
        /// </summary>
        public bool IsLoaded { get; protected set; }



        /// <summary>
        /// 버전관리 생성.
        /// </summary>
        /// <param name="path">로컬 폴더 위치</param>
        /// <param name="listFileName">로컬 버전 리스트 파일명</param>
        public BaseVersionManager(string path,string listFileName)
        {
            // "data" becomes "data/", and a path ending in a backslash still gets "/" appended.
            if (path.EndsWith("/"))
                this.Path = path;
            else
                this.Path = path + "/";

            this.ListFileName =listFileName;
            this.IsLoaded = false;
            this.VersionDatas = new List<VersionData>();

            // A missing list file leaves VersionDatas as the empty list created above.
            this._LoadVersionInfos();
        }


        private void _LoadVersionInfos()
        {
            string filename = Path + ListFileName;

            try
            {
                if (System.IO.File.Exists(filename))
                {
                    using (XmlReader reader = Galnevex_Xts.XtsToXmlReader(filename))
                    {
                        // Entries are added one by one, so if a later step throws, those read
                        // before it stay in the list.
                        this.VersionDatas = new List<VersionData>();

                        while (reader.Read())
                        {
                            // Matches VersionData elements at any depth. An absent attribute
                            // leaves the default from VersionData.
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == "VersionData")
                            {
                                VersionData vData = new VersionData();

                                if (reader.MoveToAttribute("Name"))
                                    vData.Name = reader.GetAttribute("Name");

                                // A non-numeric value makes Convert throw. The catch below then
                                // ends reading the rest of the file.
                                if (reader.MoveToAttribute("Version"))
                                    vData.Version = Convert.ToInt32(reader.GetAttribute("Version"));

                                if (reader.MoveToAttribute("Size"))
                                    vData.Size = Convert.ToInt64(reader.GetAttribute("Size"));

                                if (reader.MoveToAttribute("Path"))
                                    vData.Path = reader.GetAttribute("Path");

                                if (reader.MoveToAttribute("UpdateDateTicks"))
                                    vData.UpdateDateTicks = Convert.ToInt64(reader.GetAttribute("UpdateDateTicks"));

                                this.VersionDatas.Add(vData);
                            }

                        };
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        private void _WriteVersionInfos()
        {
            XmlWriter xw = null;

            try
            {
                string filename = Path + ListFileName;
                StringBuilder sb = new StringBuilder();
                // WriteStartDocument emits no declaration here, so the output is just
                // <VersionDatas> holding one <VersionData> element per entry.
                XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true };

                xw = XmlWriter.Create(sb, settings);
                xw.WriteStartDocument();
                xw.WriteStartElement("VersionDatas");

                foreach (VersionData vData in VersionDatas)
                {
                    xw.WriteStartElement("VersionData");

                    xw.WriteAttributeString("Name", vData.Name);
                    xw.WriteAttributeString("Version", vData.Version.ToString());
                    xw.WriteAttributeString("Size", vData.Size.ToString());
                    // Calling ToString on a null Path throws. The catch then skips saving the
                    // file.
                    xw.WriteAttributeString("Path", vData.Path.ToString());
                    xw.WriteAttributeString("UpdateDateTicks", vData.UpdateDateTicks.ToString());

                    xw.WriteEndElement();
                }

                xw.WriteEndElement();
                xw.WriteEndDocument();
                // Flushing pushes any buffered output into sb before it is read.
                xw.Flush();

                // The whole list is rewritten on every save, not appended.
                Galnevex_Xts.XmlToXts(sb.ToString(), filename);
                
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Disposed in finally so the writer is released even when a step above throws.
                if (xw != null)
                    xw.Dispose();
            }
        }

        /// <summary>
        /// Adds a new entry by Name, or on a match copies Version, Size, Path and UpdateDateTicks into
        /// the stored entry. The list is saved after every call.
        /// </summary>
        protected void VersionDataUpdate(VersionData updateData)
        {
            try
            {
                // Name match uses string equality, which is case-sensitive.
                if (VersionDatas.Exists(x => x.Name == updateData.Name) == false)
                {
                    // The caller's object itself is stored, so later changes to it show in the
                    // list.
                    VersionDatas.Add(updateData);
                }
                else
                {
                   // Only the first match is updated, and its Name stays as it was.
                   VersionData data=  VersionDatas.Find(x => x.Name == updateData.Name); 
                   data.Version=updateData.Version;
                   data.Size=updateData.Size;
                   data.Path=updateData.Path;
                   data.UpdateDateTicks=updateData.UpdateDateTicks;
                }


                // Save errors are caught below, so the in-memory list can differ from the file.
                _WriteVersionInfos();
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Each subclass decides which field marks the latest entry and counts the entries that
        /// share it.
        /// </summary>
        public abstract LastVersionInfo GetLastVersion();
      

    }
}
