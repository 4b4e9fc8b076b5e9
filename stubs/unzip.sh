#!/bin/bash
# Stand-in for Info-ZIP's cmd\unzip.exe for Windows: the build copies it to cmd/unzip.exe.
# Hands on to Debian's unzip, with the Windows-style paths' backslashes turned to slashes.
exec unzip "${@//\\//}"
