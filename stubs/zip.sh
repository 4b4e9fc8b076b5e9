#!/bin/bash
# Stand-in for Info-ZIP's cmd\zip.exe for Windows: the build copies it to cmd/zip.exe.
# Hands on to Debian's zip, with Form1's options (-rS) less -S, the Windows flag for hidden
# and system files, which Debian's zip rejects.
exec zip "${1//S/}" "${@:2}"
