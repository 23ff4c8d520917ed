#!/bin/bash
# Builds and starts Back end on this machine, under Mono (and Xvfb where there is no display).
set -e
cd "$(dirname "$0")"
export PATH="$PWD/stubs:$PATH" MONO_IOMAP=all
mkdir -p /etc/mono/registry/LocalMachine/software/microsoft/windows/currentversion/run
dotnet build Telbebex/Telbebex.csproj -v q -nologo
cd Telbebex/bin/Debug/net48
# Mono names other processes after their runtime's file: a copy of it named after the program lets
# the program's single-instance check see an instance that is already running.
runtime="$(readlink -f "$(command -v mono)")"
cmp -s "$runtime" Telbebex || cp "$runtime" Telbebex
if [ -n "$DISPLAY" ]; then exec ./Telbebex Telbebex.exe; else exec xvfb-run -a ./Telbebex Telbebex.exe; fi
