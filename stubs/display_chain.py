#!/usr/bin/env python3
"""Stand-in for a chain of wall displays on a serial line (no such device exists here).

It makes a pseudo-terminal, links it as COM<n> in the working folder (Mono opens "COMn" as that
file), and serves the designer's frames: "@<addr> KEY=VALUE" and a carriage return, where addr
is a display ID or "*" for every display. Each display keeps its state by ID; the chain answers
one line, "OK <displays addressed>" or "ERR <reason>", and every frame is printed.

    python3 stubs/display_chain.py --port 3 --ids 1,2,3,4
"""
import argparse, os, re, sys, tty

KEYS = {
    "AUTO.ID": re.compile(r"[01]$"),
    "OSD": re.compile(r"[01]$"),
    "PTZ": re.compile(r"-?\d+,-?\d+,\d+,\d+,-?\d+(\.\d+)?$"),
    "INPUT": re.compile(r"\d+x\d+$"),
    "OUTPUT": re.compile(r"(LANDSCAPE|PORTRAIT)$"),
}


class Chain:
    def __init__(self, ids):
        self.displays = [{"ID": i} for i in ids]

    def handle(self, frame):
        m = re.match(r"@(\S+) ([A-Z.]+)=(\S+)$", frame)
        if not m:
            return "ERR bad frame"
        addr, key, value = m.groups()
        if key not in KEYS:
            return "ERR unknown command " + key
        if not KEYS[key].match(value):
            return "ERR bad value for " + key
        targets = self.displays if addr == "*" else [d for d in self.displays if d["ID"] == addr]
        if not targets:
            return "ERR no display " + addr
        if key == "AUTO.ID" and value == "1":
            # Automatic IDs: the displays number themselves in chain order.
            for n, d in enumerate(self.displays, 1):
                d["ID"] = str(n)
        for d in targets:
            d[key] = value
            print("display %s: %s=%s" % (d["ID"], key, value), flush=True)
        return "OK %d" % len(targets)


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, default=3)
    ap.add_argument("--ids", default="1,2,3,4")
    args = ap.parse_args()
    chain = Chain(args.ids.split(","))
    master, slave = os.openpty()
    tty.setraw(slave)
    link = "COM%d" % args.port
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    print("serving %s -> %s, displays %s" % (link, os.ttyname(slave), args.ids), flush=True)
    buf = b""
    try:
        while True:
            buf += os.read(master, 1024)
            while b"\r" in buf:
                line, buf = buf.split(b"\r", 1)
                frame = line.decode("ascii", "replace").strip()
                if not frame:
                    continue
                answer = chain.handle(frame)
                print("<- %s  -> %s" % (frame, answer), flush=True)
                os.write(master, (answer + "\r").encode("ascii"))
    finally:
        os.remove(link)


if __name__ == "__main__":
    sys.exit(main())
