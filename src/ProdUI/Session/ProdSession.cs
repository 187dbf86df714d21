/*
 * Holds the log file path and level read from a session file, and appends log lines. LogEntry
 * writes only entries at or below the session's level. Each entry is one line: a sortable local
 * timestamp, the level name and the message.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ProdUI.Session.Logging;

namespace ProdUI.Session
{
    // A .ses file is the XML of a ProdSession
    public class ProdSession
    {
        /// <summary>
        /// Shared with ProdSessionManager, which writes new session files with it.
        /// </summary>
        internal static readonly XmlSerializer Xml = new XmlSerializer(typeof(ProdSession));

        public string LogFile { get; set; }

        public LoggingLevel Level { get; set; }

        public static ProdSession Load(string file)
        {
            using (Stream stream = File.OpenRead(file))
            {
                return (ProdSession)Xml.Deserialize(stream);
            }
        }

        public void LogEntry(string message, LoggingLevel level)
        {
            if (level <= Level)
            {
                File.AppendAllText(LogFile, DateTime.Now.ToString("s") + " " + level + " " + message + Environment.NewLine);
            }
        }
    }
}
