#!/usr/bin/env bash
# Stand-in for the door relay board: as root, makes the serial port $1 (default /dev/ttyUSB9)
# with socat and prints each 8-byte frame written to it in hex.
socat -u pty,raw,echo=0,link="${1:-/dev/ttyUSB9}" STDOUT | stdbuf -oL od -An -tx1 -v -w8
