using System;

namespace tools
    {
    // The build's header: which product this is, its version, and whether it is the uninstaller.
    public static class appHeader
        {
        // 2 is Solitaire Planet, any other value Klondike Planet (Installer.csproj's InstallProductName)
        public static int app = 1;
        // DisplayVersion string and the VersionMajor and VersionMinor DWORDs of the uninstall entry
        public static String version = "1.0";
        public static int versMajor = 1;
        public static int versMinor = 0;
#if UNINSTALLER
        public static bool isUninstaller = true;
#else
        public static bool isUninstaller = false;
#endif
        }
    }
