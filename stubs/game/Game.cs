// Stand-in for the installed card game, packed into install_data as "<product>.exe" and started by
// the installer's Play button: it prints one line naming itself and the folder it runs from, and exits.
using System;
using System.IO;
using System.Reflection;

namespace Game
    {
    static class Program
        {
        static void Main()
            {
            String path = Assembly.GetExecutingAssembly().Location;
            Console.WriteLine(Path.GetFileName(path) + " running from " + Path.GetDirectoryName(path));
            }
        }
    }
