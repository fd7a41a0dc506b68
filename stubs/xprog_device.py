#!/usr/bin/env python3
"""Stand-in for the X-PROG programmer (a device, not rebuilt here).

It opens a pseudo-terminal, links its slave at the given path (default /tmp/ttyXPROG), prints
that path and answers the serial protocol as Form2 reads it:
  T;            -> T;<temperature>;
  S;            -> S;<software version>;
  R;slot;       -> R;slot;start;end;input;marker   (zeros for an empty slot)
  *;            -> clears the 32 slots, *;
  P;slot;start;end;input;marker;  -> stores the filter, P;slot;start;end;input;marker;
  I;n;          -> I;n;<level>;  or ERRORE!;I;n; with --no-scan
Commands end in "\\n" ("\\r\\n" from Windows); blank lines are ignored.
"""
import argparse, os, pty, signal, sys, time, tty

parser = argparse.ArgumentParser()
parser.add_argument("path", nargs="?", default="/tmp/ttyXPROG")
parser.add_argument("--temp", default="35", help="temperature answered to T; (0: a failed reading)")
parser.add_argument("--sw", default="1.0", help="software version answered to S;")
parser.add_argument("--no-scan", action="store_true", help='answer "ERRORE!" to I;n; as a programmer without scan')
parser.add_argument("--load", help=".dmx file (input;slot;start;end;marker lines) that fills the memory")
args = parser.parse_args()

EMPTY = [0, 0, 0, 0]
memory = [EMPTY] * 32  # start, end, input, marker
if args.load:
    for line in open(args.load):
        if line.strip():
            inp, slot, start, end, marker = (int(x) for x in line.split(";"))
            memory[slot] = [start, end, inp, marker]


def answer(command):
    f = command.split(";")
    if f[0] == "T":
        return "T;%s;" % args.temp
    if f[0] == "S":
        return "S;%s;" % args.sw
    if f[0] == "R":
        slot = int(f[1])
        return "R;%d;%s" % (slot, ";".join(str(v) for v in memory[slot]))
    if f[0] == "*":
        memory[:] = [EMPTY] * 32
        return "*;"
    if f[0] == "P":
        memory[int(f[1])] = [int(v) for v in f[2:6]]
        return command
    if f[0] == "I":
        if args.no_scan:
            return "ERRORE!;" + command
        n = int(f[1])
        return "I;%d;%d;" % (n, 30 + (n * 37) % 50)
    return "ERRORE!;" + command


master, slave = pty.openpty()
tty.setraw(slave)
if os.path.lexists(args.path):
    os.remove(args.path)
os.symlink(os.ttyname(slave), args.path)
signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
print(args.path, flush=True)
try:
    pending = b""
    while True:
        pending += os.read(master, 1024)
        *lines, pending = pending.split(b"\n")
        for line in lines:
            command = line.decode("ascii", "replace").strip()
            if command:
                time.sleep(0.02)  # a device's reply takes a few milliseconds, as Form2's reads expect
                os.write(master, answer(command).encode("ascii"))
finally:
    if os.path.lexists(args.path):
        os.remove(args.path)
