#!/usr/bin/env bash
# Runs every test project of the solution under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet test HR.slnx -c Release
