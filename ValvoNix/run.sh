#!/usr/bin/env bash
# Starts ValvoNix on the Sce.Pss stand-in (stubs/Sce.Pss). As the handheld's runtime does, it gives
# the program /Application (this folder's Application/) and /Documents (a writable folder:
# VALVONIX_DOCUMENTS, by default ~/ValvoNixDocuments). The device is standard input: one line a
# command (touch X Y, drag X1 Y1 X2 Y2, press BUTTON, type TEXT, screen, quit).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
documents=${VALVONIX_DOCUMENTS:-$HOME/ValvoNixDocuments}
mkdir -p "$documents"
ln -sfn "$here/Application" /Application
ln -sfn "$documents" /Documents
dotnet build "$here/ValvoNix.csproj" -nologo -v q >/dev/null || dotnet build "$here/ValvoNix.csproj" -nologo -v q
exec dotnet run --no-build --project "$here/ValvoNix.csproj"
