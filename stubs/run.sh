#!/bin/sh
# Runs a command beside the stand-ins: starts the stand-in printer (stubs/printer/start.sh) and
# gives the command its port (BRAMENIA_PORT), the serial shim (LD_PRELOAD), MONO_IOMAP=all and,
# when no X display is set, a virtual one (xvfb-run). The printer is stopped afterwards.
#   stubs/run.sh mono tests/BrameNia.Tests/bin/Debug/net48/xunit.console.exe <tests dll>
#   stubs/run.sh mono 001_BrameNia/bin/Debug/net48/BrameNia.exe [file...]
HERE=$(cd "$(dirname "$0")" && pwd)
DIR=${BRAMENIA_PRINTER_DIR:-/tmp/brame-printer}
"$HERE/printer/start.sh" "$DIR" || exit 1
export BRAMENIA_PORT="$DIR/port" BRAMENIA_PRINTS_LOG="$DIR/prints.log" MONO_IOMAP=all
echo "stand-in printer port: $BRAMENIA_PORT (give it in Settings)"
if [ -z "$DISPLAY" ]; then
   LD_PRELOAD="$DIR/ptyshim.so" xvfb-run -a -s "-screen 0 1280x1024x24" "$@"
else
   LD_PRELOAD="$DIR/ptyshim.so" "$@"
fi
rc=$?
"$HERE/printer/start.sh" stop "$DIR"
exit $rc
