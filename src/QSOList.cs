using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ZalleDor
{
    /// <summary>
    /// The log: every contact in the order logged, kept in Log.xml in the settings folder.
    /// </summary>
    public static class QSOList
    {
        public static List<VariablesQSORecord> QSOlist = new List<VariablesQSORecord>();

        // The log file's write time when this program last read or wrote it.
        public static DateTime LastFileWriteUtc = DateTime.MinValue;

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<VariablesQSORecord>));

        public static string LogFilePath
        {
            get { return Path.Combine(MainWorker.userPathSettings, "Log.xml"); }
        }

        public static void LoadLog()
        {
            QSOlist = new List<VariablesQSORecord>();
            if (File.Exists(LogFilePath))
            {
                using (FileStream stream = new FileStream(LogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    QSOlist = (List<VariablesQSORecord>)serializer.Deserialize(stream);
                }
                LastFileWriteUtc = File.GetLastWriteTimeUtc(LogFilePath);
            }
            MainWorker.CCounter = QSOlist.Count;
            MainWorker.LastLoadedPrimaryKeyNumberIncrement = QSOlist.Count > 0 ? QSOlist[QSOlist.Count - 1].fldPrimaryKey : 0;
        }

        public static void SaveLog()
        {
            Directory.CreateDirectory(MainWorker.userPathSettings);
            using (FileStream stream = new FileStream(LogFilePath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                serializer.Serialize(stream, QSOlist);
            }
            LastFileWriteUtc = File.GetLastWriteTimeUtc(LogFilePath);
            MainWorker.CCounter = QSOlist.Count;
        }

        /// <summary>
        /// Appends a contact with the next primary key and saves the log.
        /// </summary>
        public static void AddContact(VariablesQSORecord qso)
        {
            MainWorker.LastLoadedPrimaryKeyNumberIncrement++;
            qso.fldPrimaryKey = MainWorker.LastLoadedPrimaryKeyNumberIncrement;
            QSOlist.Add(qso);
            SaveLog();
        }
    }
}
