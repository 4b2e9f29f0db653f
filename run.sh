#!/usr/bin/env bash
# Starts one of the programs under Mono: ./run.sh controlpanel|calnera|planbrowser [ARGS]
# Builds first when the program is not built; starts Xvfb when no display is set.
set -u
cd "$(dirname "$0")"
prog="${1:-}"; shift || true
case "$prog" in
  controlpanel) proj=003_BelveTroControlPanel/BelveTroControlPanel.csproj; exe=003_BelveTroControlPanel/bin/Debug/BelveTroControlPanel.exe ;;
  calnera)      proj=012_CalneRaNet/CalneRaNet.csproj;                       exe=012_CalneRaNet/bin/Debug/CalneRaNet.exe ;;
  planbrowser)  proj=018_PlanBrowser/PlanBrowser.csproj;                     exe=018_PlanBrowser/bin/Debug/PlanBrowser.exe ;;
  *) echo "usage: ./run.sh controlpanel|calnera|planbrowser [ARGS]"; exit 2 ;;
esac
if ! grep -q "$(basename "$proj")" Backend.slnx; then
  echo "$prog is not built yet: its part is not in the build (see README.md)."; exit 3
fi
[ -f "$exe" ] || dotnet build "$proj" -nologo -v q -clp:ErrorsOnly || exit 1
bash stubs/build.sh || exit 1
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$PWD/stubs/native/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
if [ -z "${DISPLAY:-}" ]; then
  dfd=$(mktemp)
  Xvfb -displayfd 1 -screen 0 1280x1024x24 >"$dfd" 2>/dev/null &
  xpid=$!; trap 'kill $xpid 2>/dev/null' EXIT
  for i in $(seq 50); do [ -s "$dfd" ] && break; sleep 0.1; done
  export DISPLAY=":$(head -1 "$dfd")"; rm -f "$dfd"
fi
# The Control Panel reads language.dat from its working directory, as when started from its folder.
[ "$prog" = controlpanel ] && { exe="$PWD/$exe"; cd "$(dirname "$exe")"; }
mono "$exe" "$@"
