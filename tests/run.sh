#!/usr/bin/env bash
# Builds the program, then runs it as a user does, one case a job; ends with "N passed, N failed".
cd "$(dirname "$0")/.." && dotnet build -nologo -v q || exit 1
exe=$PWD/bin/Debug/net48/PDF2Image4.exe pdf=$PWD/tests/two-pages.pdf
root=$(mktemp -d) && trap 'rm -rf "$root"' EXIT
passed=0 failed=0
ok() { if [ $? = 0 ]; then passed=$((passed+1)); else failed=$((failed+1)); echo "FAIL: $1"; fi; }
# A fresh folder two levels deep, with PDFPIC/, the test PDF, and the arguments as PdfList.txt.
setup() { cd "$(mktemp -d -p "$root")" && mkdir -p a/b/PDFPIC && cd a/b && cp "$pdf" . && printf '%s\n' "$@" > PdfList.txt; }
run() { out=$(mono "$exe"); rc=$?; }

setup two-pages.pdf; touch PDFPIC/stale.jpg PDFPIC/keep.pdf; run
[ ! -e PDFPIC/stale.jpg ] && [ -e PDFPIC/keep.pdf ] && [ $rc = 0 ]; ok "clear deletes the jpgs in PDFPIC/ alone"

setup two-pages.pdf; run
[[ $(file two-pages.pdf0.jpg) == *", 2550x3300,"* && $(file two-pages.pdf1.jpg) == *", 1500x600,"* ]] && [ ! -e two-pages.pdf2.jpg ]
ok "convert saves each page at 300 DPI"

setup missing.pdf two-pages.pdf; run
mapfile -t line <<<"$out"
[ "${line[0]}" = missing.pdf ] && [ -n "${line[1]}" ] && [ "${line[2]}" = two-pages.pdf ] && [ -e two-pages.pdf1.jpg ] && [ $rc = 0 ]
ok "a PDF that fails prints its message and the next is converted"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
