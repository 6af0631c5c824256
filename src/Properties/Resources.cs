using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Installer.Properties
    {
    // The resources embedded in the executable by Installer.csproj.
    internal static class Resources
        {
        // splash picture shown above the progress bar
        internal static Bitmap splash
            {
            get
                {
                return (new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("splash")));
                }
            }

        // packed files to install; null in the uninstaller build, which packs nothing
        internal static byte[] install_data
            {
            get
                {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("install_data"))
                    {
                    if (stream == null) return (null);
                    MemoryStream data = new MemoryStream();
                    stream.CopyTo(data);
                    return (data.ToArray());
                    }
                }
            }
        }
    }
