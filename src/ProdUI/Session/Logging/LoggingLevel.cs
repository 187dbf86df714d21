/*
 * Info sorts before Verbose, so a session keeps the entries at or below its own level.
 */
namespace ProdUI.Session.Logging
{
    public enum LoggingLevel
    {
        Info,
        Verbose
    }
}
