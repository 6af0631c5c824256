using System;
using System.IO;
using System.IO.Compression;
using Installer;

namespace tools
    {
    // Packed files: counting and unpacking zip data, counting and deleting files in folders.
    public static class packer
        {
        // the form told of each file unpacked
        private static Form1 parent = null;

        public static void setParent(Form1 form)
            {
            parent = form;
            }

        // count plus the files (not folders) in the packed data; the stream stays open
        public static int countFilesInCompressData(int count, Stream stream)
            {
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
                {
                foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                    if (entry.Name.Length > 0) count++;
                    }
                }
            return (count);
            }

        // write every packed file under the folder, overwriting; returns the bytes written
        public static long unpackDirectory(Stream stream, String folder)
            {
            long size = 0;
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
                {
                foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                    // entry names are joined with \ as the form joins its paths
                    String fileName = folder + "\\" + entry.FullName.Replace('/', '\\');
                    String folderName = fileName.Substring(0, fileName.LastIndexOf('\\'));
                    if (Directory.Exists(folderName) == false) Directory.CreateDirectory(folderName);
                    // a folder entry has no name
                    if (entry.Name.Length == 0) continue;
                    using (Stream source = entry.Open())
                        {
                        using (FileStream target = new FileStream(fileName, FileMode.Create))
                            {
                            source.CopyTo(target);
                            size += target.Length;
                            }
                        }
                    if (parent != null) parent.updateProgress(fileName);
                    }
                }
            return (size);
            }

        // delete the files in the folder (and in its subfolders), then the folder itself when asked
        public static void trashFilesInDirectory(String folder, bool subfolders, bool folderToo)
            {
            foreach (String file in Directory.GetFiles(folder))
                {
                File.Delete(file);
                }
            if (subfolders == true)
                {
                foreach (String subfolder in Directory.GetDirectories(folder))
                    {
                    trashFilesInDirectory(subfolder, true, folderToo);
                    }
                }
            if (folderToo == true) Directory.Delete(folder, false);
            }

        // count plus the files in the folder (and in its subfolders)
        public static int countFilesInDirectory(int count, String folder, bool subfolders)
            {
            SearchOption option = SearchOption.TopDirectoryOnly;
            if (subfolders == true) option = SearchOption.AllDirectories;
            return (count + Directory.GetFiles(folder, "*", option).Length);
            }
        }
    }
