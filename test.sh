#!/usr/bin/env bash
# Builds the game and its content, then runs the tests (those that step the real game under Xvfb where there is no display).
source "$(dirname "$0")/scripts/env.sh"
export ALSOFT_DRIVERS=null
with_display dotnet test tests/Calrevel.Tests "$@"
