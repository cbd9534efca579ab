#!/usr/bin/env bash
# Runs the PDFLib example: starts Debian's FTP server (python3-pyftpdlib) on 127.0.0.1:2121 over a
# fresh folder holding the example PDF and JSON, and a listener on 127.0.0.1:8089 that logs the
# callback, then calls GetPDFText(work/, user1, invoice, labels) and lists what the FTP folder holds.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
work=${PDFLIB_WORK:-/tmp/pdflib-example}
rm -rf "$work" && mkdir -p "$work/ftp/user1/invoice/json" "$work/client" "$work/www/callback/user1/invoice"
echo ok >"$work/www/callback/user1/invoice/${1:-labels}"
cp "$here/data/invoice.pdf" "$work/ftp/user1/invoice/"
cp "$here/data/labels.json" "$work/ftp/user1/invoice/json/"
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d "$work/ftp" -u pdflib -P pdflib >"$work/ftp.log" 2>&1 &
ftp=$!
(cd "$work/www" && exec /usr/bin/python3 -m http.server -b 127.0.0.1 8089 >"$work/callback.log" 2>&1) &
callback=$!
trap 'kill $ftp $callback 2>/dev/null' EXIT
sleep 1
dotnet run --project "$here/PDFLibExample.csproj" -- "$work/client" user1 invoice "${1:-labels}"
echo "== FTP folder:"; find "$work/ftp" -type f | sort
echo "== Callback log:"; cat "$work/callback.log"
