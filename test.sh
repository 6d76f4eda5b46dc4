#!/usr/bin/env bash
# Builds everything and runs every test under Mono and Xvfb.
# The tests start the LanbeLio server stand-in themselves (https://localhost:8443).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build LanbeLio.sln -c Release
# the tests write the add-in's registry settings (~/.mono/registry) and data folder: they get a home of their own, new each run
own=$(mktemp -d)
trap 'rm -rf "$own"' EXIT
HOME="$own" bash stubs/LanbeLioServer/make-cert.sh
HOME="$own" xvfb-run -a dotnet test tests/LanbeLio.Client.Tests -c Release --no-build "$@"
