#!/bin/bash
# Builds Back end and runs every test, under Mono and Xvfb (see README.md).
set -e
cd "$(dirname "$0")"
# The Windows tools' stand-ins; Mono maps the program's backslash paths.
export PATH="$PWD/stubs:$PATH" MONO_IOMAP=all
# Every Windows registry has this key; Mono's emulated one starts without it.
mkdir -p /etc/mono/registry/LocalMachine/software/microsoft/windows/currentversion/run
dotnet build BackEnd.sln
xvfb-run -a dotnet test tests/Tests.csproj --no-build
