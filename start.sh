#!/usr/bin/env bash
# Starts the resource-server stand-in, then the Word stand-in with the add-in loaded and a document open.
# Usage: bash start.sh [document.docx]   (under Xvfb when there is no display)
set -euo pipefail
cd "$(dirname "$0")"
[ -f out/wordhost/WordHost.exe ] || dotnet build ResourceTools.slnx -nologo -v q
mono out/server/ResourceServer.exe 8765 &
server=$!
trap 'kill $server' EXIT
doc="${1:-example/试卷.docx}"
export FONTCONFIG_FILE="$PWD/stubs/WordHost/fonts.conf"
if [ -n "${DISPLAY:-}" ]; then run=mono; else run="xvfb-run -a mono"; fi
$run out/wordhost/WordHost.exe --addin out/addin "$doc"
