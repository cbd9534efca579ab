#!/usr/bin/env bash
# Builds and runs all tests. The ValvoNix tests start the program as its start command does, so
# /Application is linked to ValvoNix/Application and /Documents to a new empty folder; the PDFLib
# tests start Debian's FTP server (python3-pyftpdlib) themselves.
set -eu
top=$(cd "$(dirname "$0")/.." && pwd)
ln -sfn "$top/ValvoNix/Application" /Application
ln -sfn "$(mktemp -d)" /Documents
dotnet test "$top/ValvoNixPDFLib.sln"
