#!/usr/bin/env bash
# Runs the WFX example under Mono in a virtual X display (Xvfb), clicks through it with xdotool and takes
# screenshots with ImageMagick's import: a click on Count, text with trailing blanks typed into the combo box
# (trimmed when the box loses the focus), the busy state with a click on Count while it is set (blocked),
# a click after it is cleared, then Exit.
# Needs: apt-get install -y mono-complete xvfb xauth imagemagick xdotool
# Usage: bash examples/WFX.Example/run.sh [folder for shot.png and shot-busy.png, default: the current folder]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$(mkdir -p "${1:-.}" && cd "${1:-.}" && pwd)"
exe="$here/bin/Debug/net48/WFX.Example.exe"
[ -f "$exe" ] || dotnet build "$here/WFX.Example.csproj" -nologo -v q

if [ -z "${WFX_EXAMPLE_IN_XVFB:-}" ]; then
  WFX_EXAMPLE_IN_XVFB=1 exec xvfb-run -a -s "-screen 0 800x600x24" bash "$0" "$out"
fi

# The console box's font, "Lucida Console", is found as DejaVu Sans Mono (fonts.conf).
export FONTCONFIG_FILE="$here/fonts.conf"
log="$(mktemp)"
trap 'rm -f "$log"' EXIT
mono "$exe" 4 >>"$log" 2>&1 &
app=$!

for i in $(seq 1 100); do grep -q '^ready' "$log" && break; sleep 0.2; done
grep -q '^ready' "$log" || { cat "$log"; kill "$app"; exit 1; }
# Centre of a control, from the "bounds <name> x y w h" lines that the example prints (WFX.Control.BoundsToStreen).
centre() { awk -v n="$1" '$1 == "bounds" && $2 == n { print int($3 + $5 / 2), int($4 + $6 / 2) }' "$log"; }
click() { xdotool mousemove $(centre "$1") click 1; sleep 0.5; }

click Count
click Combo
xdotool type --delay 50 "typed text   "
sleep 0.3
click Count                       # the combo box loses the focus: its text is trimmed
click Busy
sleep 1
echo "(run.sh: clicking Count while busy)" >>"$log"
click Count                       # blocked: the busy state swallows the click
import -window root "$out/shot-busy.png"
for i in $(seq 1 50); do grep -q '^Busy: off' "$log" && break; sleep 0.2; done
click Count
import -window root "$out/shot.png"
click Exit
wait "$app" || true
cat "$log"

# Four clicks on Count, the one made during the busy state blocked: three accepted.
clicks=$(grep -c 'accepted' "$log" || true)
if grep -q '^Busy: on' "$log" && [ "$clicks" -eq 3 ] && grep -q '^Click 3 accepted' "$log" \
   && grep -q 'Combo box left with \[typed text\]' "$log"; then
  echo "OK: the click made while busy was blocked; screenshots in $out/shot.png, $out/shot-busy.png"
else
  echo "FAILED"; exit 1
fi
