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
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :98 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xpid=$!; export DISPLAY=:98; sleep 1
  trap 'kill $xpid 2>/dev/null' EXIT
fi
mono "$exe" "$@"
