#!/usr/bin/env python3
# Stand-in for the card reader device, not the device: links a pseudo-terminal as COM<N> in the
# current folder and sends what arrives on standard input to it, each "\n" as "\r\n".
import os, pty, sys, tty

name = "COM" + sys.argv[1]
master, slave = pty.openpty()
tty.setraw(slave)
os.symlink(os.ttyname(slave), name)
print(name + " is ready", flush=True)
try:
    data = os.read(0, 1024)
    while data:
        os.write(master, data.replace(b"\n", b"\r\n"))
        data = os.read(0, 1024)
finally:
    os.remove(name)
