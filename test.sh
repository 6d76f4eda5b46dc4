#!/usr/bin/env bash
# Builds everything and runs every test under Mono and Xvfb.
# The tests start the LanbeLio server stand-in themselves (https://localhost:8443).
set -euo pipefail
cd "$(dirname "$0")"
# the tests write the add-in's registry settings and data folder: they get their own, new each run
own=$(mktemp -d)
trap 'rm -rf "$own"' EXIT
export MONO_REGISTRY_PATH="$own/registry" XDG_DATA_HOME="$own/data"
bash stubs/LanbeLioServer/make-cert.sh
dotnet build LanbeLio.sln -c Release
xvfb-run -a dotnet test tests/LanbeLio.Client.Tests -c Release --no-build "$@"
