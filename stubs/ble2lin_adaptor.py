#!/usr/bin/env python3
# Stand-in for the BLE2LIN Bluetooth adaptor, on the far end of a socat pty pair from the program.
# It speaks the adaptor's ASCII line protocol (lines end in \n, MACs 12 hex digits, data as hex):
#   VERSION?          -> VERSION <text>
#   SCAN 1 / SCAN 0   -> while scanning, ADV <mac> <rssi> <type-bitmask> <hex> about once a second
#                        for each named device that is not connected
#   CONNECT <mac>     -> CONNECTED <mac> (ERROR for a device not named on the command line)
#   DISCONNECT <mac>  -> DISCONNECTED <mac>
#   SEND <mac> <hex>  -> SENT <mac>, then DATA <mac> <hex> with the same data (ERROR if not connected)
#
# Usage: python3 stubs/ble2lin_adaptor.py <pty> [<mac>:<rssi>:<type-bitmask>:<adv-hex> ...]
#   e.g. python3 stubs/ble2lin_adaptor.py /tmp/ttyV1 AABBCCDDEEFF:-60:1:0201060303AAFE 112233445566:-75:0:02010A
#   <type-bitmask> bit 0 set means the device is connectable.
import os
import select
import sys
import time
import tty

VERSION = "BLE2LIN Stand-in 1.0"


def main():
    devices = {}
    for arg in sys.argv[2:]:
        mac, rssi, bitmask, adv = arg.split(":")
        devices[mac.upper()] = (rssi, bitmask, adv.upper())

    fd = os.open(sys.argv[1], os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)

    def send(line):
        os.write(fd, (line + "\n").encode("ascii"))

    scanning = False
    connected = set()
    next_adv = time.monotonic()
    pending = b""

    while True:
        readable, _, _ = select.select([fd], [], [], max(0.0, next_adv - time.monotonic()))
        if readable:
            data = os.read(fd, 1024)
            if not data:
                return  # the other end of the pty pair is gone
            pending += data
            while b"\n" in pending:
                line, pending = pending.split(b"\n", 1)
                fields = line.decode("ascii", "replace").strip().split(" ")
                command, mac = fields[0], (fields[1].upper() if len(fields) > 1 else "")
                if command == "VERSION?":
                    send("VERSION " + VERSION)
                elif command == "SCAN":
                    scanning = mac == "1"
                elif command == "CONNECT" and mac in devices:
                    connected.add(mac)
                    send("CONNECTED " + mac)
                elif command == "CONNECT":
                    send("ERROR Device " + mac + " Not Found")
                elif command == "DISCONNECT":
                    connected.discard(mac)
                    send("DISCONNECTED " + mac)
                elif command == "SEND" and mac in connected:
                    send("SENT " + mac)
                    send("DATA " + mac + " " + (fields[2] if len(fields) > 2 else ""))
                elif command == "SEND":
                    send("ERROR Device " + mac + " Not Connected")
                elif command:
                    send("ERROR Unknown Command " + command)
        if time.monotonic() >= next_adv:
            next_adv += 1.0
            if scanning:
                for mac, (rssi, bitmask, adv) in devices.items():
                    if mac not in connected:
                        send("ADV %s %s %s %s" % (mac, rssi, bitmask, adv))


if __name__ == "__main__":
    main()
