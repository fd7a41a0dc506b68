# Sourced by start.sh and tests/run.sh with the program's output folder as $1 (lang/ and manuali/
# are there): builds the serial shim (serialshim.c) into it, links 'lang\xx.txt' and
# 'manuali\name.pdf' to lang/ and manuali/ so that the code's backslash paths resolve under Mono,
# uses stubs/fonts.conf and starts Xvfb when no DISPLAY is set.
gcc -shared -fPIC -o "$1/serialshim.so" "$(dirname "${BASH_SOURCE[0]}")/serialshim.c" -ldl
(cd "$1" && for f in lang/* manuali/*; do ln -sfn "$f" "${f/\//\\}"; done)
export FONTCONFIG_FILE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)/fonts.conf"
if [ -z "$DISPLAY" ]; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  export DISPLAY=:99
  sleep 1
fi
