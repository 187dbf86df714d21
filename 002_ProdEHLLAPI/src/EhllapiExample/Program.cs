using System;
using ProdEhllapi;

namespace EhllapiExample
{
    // Usage: EhllapiExample <session letter> <user id>
    class Program
    {
        static int Main(string[] args)
        {
            EhllapiFunctions session = new EhllapiFunctions(args[0][0]);
            if (Failed("ConnectPS", session.ConnectPS())
                || Failed("CopyStringtoField", session.CopyStringtoField(args[1]))
                || Failed("SendKey", session.SendKey("@E")))
            {
                return 1;
            }
            string screen = session.CopyPS().ToString();
            for (int row = 0; row < 24; row++)
            {
                string line = screen.Substring(row * 80, 80);
                if (line.Trim().Length > 0)
                {
                    Console.WriteLine(line);
                }
            }
            return Failed("DisconnectPS", session.DisconnectPS()) ? 1 : 0;
        }

        static bool Failed(string call, int returnCode)
        {
            if (returnCode != 0)
            {
                Console.WriteLine(call + " failed with return code " + returnCode);
            }
            return returnCode != 0;
        }
    }
}
