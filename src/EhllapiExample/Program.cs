/*
 * Connects to the session named by the first character of the first argument, copies the second
 * argument into a field, sends "@E", prints the screen and disconnects. The first failing call
 * ends the || chain and makes Main return 1.
 */
using System;
using ProdEhllapi;

namespace EhllapiExample
{
    class Program
    {
        static int Main(string[] args)
        {
            EhllapiFunctions session = new EhllapiFunctions(args[0][0]);
            if (Failed("ConnectPS", session.ConnectPS()) || Failed("CopyStringtoField", session.CopyStringtoField(args[1]))
                || Failed("SendKey", session.SendKey("@E")))
            {
                return 1;
            }
            string screen = session.CopyPS().ToString();
            // The screen text is read as 24 rows of 80 characters; all-blank rows are skipped and
            // the others are printed untrimmed.
            for (int row = 0; row < 1920; row += 80)
            {
                Console.Write(screen.Substring(row, 80).Trim() == "" ? "" : screen.Substring(row, 80) + "\n");
            }
            return Failed("DisconnectPS", session.DisconnectPS()) ? 1 : 0;
        }

        static bool Failed(string call, int returnCode)
        {
            Console.Write(returnCode == 0 ? "" : call + " failed with return code " + returnCode + "\n");
            return returnCode != 0;
        }
    }
}
