/*
 * Opens a session file, first writing a Verbose one if it is missing, with its log named after it:
 * testA.ses logs to testA.log. Each new manager becomes Latest, which Prod.Act uses when no window
 * is given.
 */
using System.IO;
using ProdUI.Session.Logging;

namespace ProdUI.Session
{
    public class ProdSessionManager
    {
        internal static ProdSessionManager Latest;
        internal readonly ProdSession Session;

        public ProdSessionManager(string file)
        {
            if (!File.Exists(file))
            {
                using (Stream stream = File.Create(file))
                {
                    ProdSession.Xml.Serialize(stream, new ProdSession { LogFile = Path.ChangeExtension(file, ".log"), Level = LoggingLevel.Verbose });
                }
            }
            Session = ProdSession.Load(file);
            Latest = this;
        }
    }
}
