using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SuperSync.ClientConfiguration
{
    public class SuperSyncFolderPair
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string LeftFolder { get; set; }
        public string RightFolder { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public bool BackupDeleted { get; set; }
        public string BackupFolder { get; set; }
        public int BackupDays { get; set; }
        public bool Batch { get; set; }
        public string Excludes { get; set; }
    }

    /// <summary>
    /// The saved folder pairs by name, in an XML file in the user's application data.
    /// </summary>
    public class SuperSyncConfig
    {
        public static string ConfigFile = Path.Combine(Application.LocalUserAppDataPath, "SuperSyncFolders.xml");

        private static XmlSerializer _serializer = new XmlSerializer(typeof(List<SuperSyncFolderPair>));

        public SortedList<string, SuperSyncFolderPair> Folders = new SortedList<string, SuperSyncFolderPair>();

        public SuperSyncConfig()
        {
            if (File.Exists(ConfigFile))
            {
                using (FileStream fs = File.OpenRead(ConfigFile))
                {
                    foreach (SuperSyncFolderPair f in (List<SuperSyncFolderPair>)_serializer.Deserialize(fs))
                    {
                        Folders[f.Name] = f;
                    }
                }
            }
        }

        public void Add(SuperSyncFolderPair folder)
        {
            Folders.Add(folder.Name, folder);
        }

        public void Edit(SuperSyncFolderPair folder)
        {
            Folders[folder.Name] = folder;
        }

        public void Remove(string name)
        {
            Folders.Remove(name);
        }

        public void Serialize()
        {
            using (FileStream fs = File.Create(ConfigFile))
            {
                _serializer.Serialize(fs, new List<SuperSyncFolderPair>(Folders.Values));
            }
        }
    }
}
