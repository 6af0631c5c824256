#!/bin/bash
# Stand-in for the Windows host the installer was written for: runs the command it is given (for
# example `mono src/bin/Debug/net48/Installer.exe`) under Mono with what Windows always has.
# MONO_IOMAP=all lets the code's backslash paths work as they are, and the
# Software\Microsoft\Windows\CurrentVersion\Uninstall key is made in Mono's registry store when it
# is missing (without it the installer's registerUninstaller silently writes nothing). COM's
# ole32 is stubs/ole32.c, built here into stubs/bin when it is newer than the build, and put on the
# library path.
export MONO_IOMAP=all
mkdir -p "${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/microsoft/windows/currentversion/uninstall"
stubs="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$stubs/bin"
[ "$stubs/bin/libole32.so" -nt "$stubs/ole32.c" ] || gcc -shared -fPIC -o "$stubs/bin/libole32.so" "$stubs/ole32.c"
export LD_LIBRARY_PATH="$stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
exec "$@"
