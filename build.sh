#!/bin/bash
# Builds the library, the demo, the stubs and the tests; "./build.sh test" also runs the tests
# (they need an X display: run it under xvfb-run where there is none).
set -e
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj
if [ "$1" = "test" ]; then
    export MONO_IOMAP=all
    runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none
fi
