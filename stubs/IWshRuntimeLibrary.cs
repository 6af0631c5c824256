// Stand-in for the Windows Script Host object model (the IWshRuntimeLibrary COM interop), which no
// package registry serves: only the two interfaces and the members Form1.createShortcut calls, so the
// installer compiles. Mono has no COM: the WshShell class that Form1's Activator.CreateInstance makes is
// stubs/ole32.c's bare object, its cast to WshShell throws, and createShortcut returns false for .lnk files
// by its own catch; .url shortcuts do not use this.
using System;

namespace IWshRuntimeLibrary
    {
    public interface WshShell
        {
        object CreateShortcut(String pathLink);
        }

    public interface IWshShortcut
        {
        String TargetPath { get; set; }
        void Save();
        }
    }
