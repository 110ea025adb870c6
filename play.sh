#!/usr/bin/env bash
# Builds the game and its content and starts it from the game's folder; lines on standard input play the two pads.
source "$(dirname "$0")/scripts/env.sh"
dotnet build src -c Release -o bin/game >/dev/null
cd bin/game
with_display dotnet Calrevel.dll "$@"
