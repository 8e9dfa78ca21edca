// Part of the game server stand-in (not the real server): the design tables the server's answers
// depend on, read from the game's own bt_*.xml files (the Resources/Temp folder the client loads), so
// the server and the client agree on prices, costs, cooldowns and ranges.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Olympic.Server
{
    public class ServerTables
    {
        private readonly string m_folder;
        private readonly Dictionary<string, List<Dictionary<string, string>>> m_tables = new Dictionary<string, List<Dictionary<string, string>>>();

        public ServerTables(string folder)
        {
            m_folder = folder ?? Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"), "Temp");
        }

        /// <summary>
        /// The rows of bt_[name].xml, each as its attributes.
        /// </summary>
        public List<Dictionary<string, string>> Rows(string name)
        {
            List<Dictionary<string, string>> rows;
            if (!m_tables.TryGetValue(name, out rows))
            {
                rows = new List<Dictionary<string, string>>();
                XDocument document = XDocument.Load(Path.Combine(m_folder, "bt_" + name + ".xml"));
                foreach (XElement element in document.Root.Elements())
                {
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    foreach (XAttribute attribute in element.Attributes())
                    {
                        row[attribute.Name.LocalName] = attribute.Value;
                    }
                    rows.Add(row);
                }
                m_tables[name] = rows;
            }
            return rows;
        }

        /// <summary>
        /// The first row whose columns hold the given values (pairs of column, value), or null.
        /// </summary>
        public Dictionary<string, string> Find(string name, params string[] columnValues)
        {
            foreach (Dictionary<string, string> row in Rows(name))
            {
                bool match = true;
                for (int i = 0; i + 1 < columnValues.Length; i += 2)
                {
                    string value;
                    if (!row.TryGetValue(columnValues[i], out value) || value != columnValues[i + 1])
                    {
                        match = false;
                        break;
                    }
                }
                if (match)
                {
                    return row;
                }
            }
            return null;
        }

        public static int Int(Dictionary<string, string> row, string column)
        {
            // Truncated, as the client reads a price: (int)Price.
            return (int)double.Parse(row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A bt_game_config value (Main, Sub).
        /// </summary>
        public int Config(string main, string sub)
        {
            return Int(Find("game_config", "Main", main, "Sub", sub), "Value");
        }
    }
}
