#!/usr/bin/env bash
# Starts the add-in as a user would: the LanbeLio server stand-in, then the Excel host stand-in with the add-in.
# Close the host's window ("Microsoft Excel - Book1") to disconnect the add-in and stop.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/LanbeLioServer/make-cert.sh
dotnet build LanbeLio.sln -c Release
host=stubs/ExcelHost/bin/Release/net48
# LANBELIO_USER and LANBELIO_PASSWORD, when given, are stored as the add-in's credentials (the first start logs in with them)
if [ -n "${LANBELIO_USER:-}" ]; then
    csharp -r:$host/LanbeLio.Client.dll -e "FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.Username = \"$LANBELIO_USER\"; FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.Password = \"${LANBELIO_PASSWORD:-}\";"
fi
dotnet stubs/LanbeLioServer/bin/Release/net10.0/LanbeLioServer.dll --urls https://localhost:8443 --certdir stubs/LanbeLioServer/cert &
server=$!
trap 'kill $server' EXIT
if [ -n "${DISPLAY:-}" ]; then
    mono $host/ExcelHost.exe
else
    xvfb-run -a mono $host/ExcelHost.exe
fi
