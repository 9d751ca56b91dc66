#!/bin/sh
# Stands in for a label printer on a serial port: builds the pty shim (ptyshim.c), makes a pty
# pair with socat and runs the stand-in printer (printer.py) on one end.
#   start.sh [DIR] [MODEL]   start (DIR default /tmp/brame-printer, MODEL default Zeka)
#   start.sh stop [DIR]      stop what start.sh started in DIR
# Give the program DIR/port as its serial port, and run it with LD_PRELOAD=DIR/ptyshim.so.
# The prints go to DIR/prints.log, the stand-in's messages to DIR/printer.err.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)

stop() {
   for p in printer socat; do
      if [ -f "$1/$p.pid" ]; then
         kill "$(cat "$1/$p.pid")" 2>/dev/null || true
         rm -f "$1/$p.pid"
      fi
   done
}

if [ "$1" = stop ]; then
   stop "${2:-/tmp/brame-printer}"
   exit 0
fi
DIR=${1:-/tmp/brame-printer}
MODEL=${2:-Zeka}
mkdir -p "$DIR"
stop "$DIR"
if [ ! -f "$DIR/ptyshim.so" ] || [ "$HERE/ptyshim.c" -nt "$DIR/ptyshim.so" ]; then
   gcc -shared -fPIC -O2 -o "$DIR/ptyshim.so" "$HERE/ptyshim.c" -ldl
fi
rm -f "$DIR/port" "$DIR/printer-end"
socat pty,rawer,link="$DIR/port" pty,rawer,link="$DIR/printer-end" \
   </dev/null >"$DIR/socat.err" 2>&1 &
echo $! >"$DIR/socat.pid"
for i in 1 2 3 4 5 6 7 8 9 10; do
   [ -e "$DIR/port" ] && [ -e "$DIR/printer-end" ] && break
   sleep 0.2
done
python3 "$HERE/printer.py" --port "$DIR/printer-end" --model "$MODEL" --log "$DIR/prints.log" \
   </dev/null >"$DIR/printer.err" 2>&1 &
echo $! >"$DIR/printer.pid"
sleep 0.3
kill -0 "$(cat "$DIR/printer.pid")" || { cat "$DIR/printer.err"; stop "$DIR"; exit 1; }
echo "port: $DIR/port"
echo "export LD_PRELOAD=$DIR/ptyshim.so"
echo "log: $DIR/prints.log"
