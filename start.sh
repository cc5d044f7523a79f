#!/usr/bin/env bash
# Builds the service and stubs/ClaimsCore, starts the stub in the background and the service in the foreground.
# Run db/setup.sh first.
set -e
cd "$(dirname "$0")"
dotnet build src/ClaimHistory.csproj
dotnet build stubs/ClaimsCore/ClaimsCore.csproj
mono stubs/ClaimsCore/bin/Debug/net48/ClaimsCore.exe &
trap "kill $!" EXIT
mono src/bin/Debug/net48/ClaimHistory.exe
