#!/usr/bin/env python3
"""Stand-in for the LDSBus devices on a bus (the hardware this tool talks to).

Opens a pseudo-terminal, links its slave end to PORT (the path the program opens as its serial
port) and answers the bus frames (see the README, and the frames written beside `Commands` in
LDSBuslib/src/Protocol/Commands.cs) as the devices in the data files would:
reads return their stored bytes, writes change them while it runs, and Modbus frames to a bridge
adapter are answered from the sensor's register table. A pty carries no break, so a lone one-byte
write (the id the master sends after its break) selects the device with that id, or none.

Usage: python3 stubs/ldsbus_devices.py [--noise N] PORT FILE...
  FILE is a device's JSON data file (see stubs/devices/) or a raw 1024-byte memory image (.lds).
  --noise N flips a bit of the N-th firmware piece as it comes in, as line noise would.
"""
import json
import os
import pty
import select
import signal
import struct
import sys
import tty

IMAGE_SIZE = 1024
NVM = range(0x50, 0x54)


def crc16(data):
    """CRC-16/MODBUS (init 0xFFFF, reflected polynomial 0xA001)."""
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def with_crc(frame):
    return bytes(frame) + struct.pack("<H", crc16(frame))


def num(value):
    return int(value, 0) if isinstance(value, str) else int(value)


def text(value, size):
    return value.encode("ascii")[:size].ljust(size, b"\0")


def build_image(d):
    """The 1024-byte memory image laid out as EEPROMStruct, from a data file's fields."""
    image = bytearray(b"\xff" * IMAGE_SIZE)
    config = bytearray(48)
    config[0] = num(d["id"])
    config[46:48] = struct.pack("<H", crc16(config[:46]))
    image[0:48] = image[896:944] = config
    image[64:96] = text(d.get("name", ""), 32)
    parts = d.get("i2cDevices", [])
    desc = bytearray(80)
    struct.pack_into("<HHII", desc, 0, num(d.get("version", 1)), num(d.get("productVersion", 1)),
                     num(d.get("mfgDate", 0)), num(d.get("serial", 0)))
    desc[16:32] = bytes.fromhex(d["uuid"])
    desc[32:64] = text(d["productName"], 32)
    struct.pack_into("<HBB", desc, 64, num(d["objectType"]), num(d.get("capability", 0)), len(parts))
    desc[78:80] = struct.pack("<H", crc16(desc[:78]))
    image[96:176] = image[944:1024] = desc
    for slot, p in enumerate(parts):
        raw = bytearray(64)
        raw[0:24] = text(p["manufacturer"], 24)
        raw[24:48] = text(p["partNumber"], 24)
        struct.pack_into("<BBIHH", raw, 48, num(p["address"]), num(p.get("capability", 0)),
                         num(p.get("reportRate", 0)), num(p.get("refID", 0)), num(p["class"]))
        raw[62:64] = struct.pack("<H", crc16(raw[:62]))
        image[192 + slot * 64:256 + slot * 64] = raw
    if "calibration" in d:
        cal = bytes.fromhex(d["calibration"])
        image[768:768 + len(cal)] = cal
    return image


def load(path):
    """The devices of a data file: a raw image (.lds), or one device or a list of them (JSON)."""
    if path.endswith(".lds"):
        with open(path, "rb") as f:
            return [Device(bytearray(f.read(IMAGE_SIZE)), {})]
    with open(path) as f:
        d = json.load(f)
    return [Device(build_image(x), x) for x in (d if isinstance(d, list) else [d])]


class Device:
    def __init__(self, image, d):
        self.registers = {}
        self.modbus = None
        self.image = image
        # Registers that keep their value whatever is written (a stuck relay, a dead part).
        self.stuck = {(num(a), num(r)) for a, r in d.get("stuck", [])}
        for addr, regs in d.get("registers", {}).items():
            space = self.registers.setdefault(num(addr), {})
            for reg, values in regs.items():
                for i, v in enumerate(values if isinstance(values, list) else [values]):
                    space[num(reg) + i] = num(v)
        # Analog channels (GETAIO) read the device's own registers 0xA0 + 2 * channel (low byte
        # first), which a write changes as a probe moved to another solution would.
        for ch, v in enumerate(d.get("analog", [])):
            self.registers.setdefault(0, {}).update({0xA0 + 2 * ch: num(v) & 0xFF, 0xA1 + 2 * ch: num(v) >> 8})
        if "modbus" in d:
            self.modbus = {"slave": num(d["modbus"]["slave"]),
                           "address": num(d["modbus"].get("addressRegister", -1)),
                           "registers": {num(k): num(v) for k, v in d["modbus"]["registers"].items()}}
            self.registers.setdefault(0, {}).update({0x91: 0, 0x92: 0})
            self.answer = b""

    @property
    def id(self):
        return self.image[0]

    def has(self, addr):
        return addr in NVM or addr in self.registers

    def read(self, addr, reg, n):
        if addr in NVM:
            k = (addr - 0x50) * 256 + reg
            return bytes(self.image[k:k + n]).ljust(n, b"\xff")
        if self.modbus is not None and addr == 0:
            if reg == 0x92:
                return bytes([4 if self.answer else self.registers[0][0x91]])
            if reg == 0x98:
                data, self.answer = bytes([len(self.answer)]) + self.answer, b""
                return data[:n].ljust(n, b"\0")
        space = self.registers[addr]
        return bytes(space.get(reg + i, 0xFF) for i in range(n))

    def write(self, addr, reg, data):
        if addr in NVM:
            k = (addr - 0x50) * 256 + reg
            self.image[k:k + len(data)] = data[:IMAGE_SIZE - k]
        elif self.modbus is not None and addr == 0 and reg == 0x97:
            self.answer = self.rtu(data[1:])[:data[0]]
        else:
            for i, b in enumerate(data):
                if (addr, reg + i) not in self.stuck:
                    self.registers[addr][reg + i] = b

    def store(self, register, value):
        """A register write; the sensor's address register moves the sensor to that address."""
        self.modbus["registers"][register] = value
        if register == self.modbus["address"]:
            self.modbus["slave"] = value

    def rtu(self, frame):
        """The sensor's Modbus RTU answer to a request frame; none for a bad CRC or address."""
        if len(frame) < 4 or crc16(frame[:-2]) != struct.unpack("<H", frame[-2:])[0]:
            return b""
        slave, fc = frame[0], frame[1]
        if slave != self.modbus["slave"]:
            return b""
        regs = self.modbus["registers"]
        start, qty = struct.unpack(">HH", frame[2:6])
        if fc in (3, 4):
            values = b"".join(struct.pack(">H", regs.get(start + i, 0)) for i in range(qty))
            return with_crc(bytes([slave, fc, len(values)]) + values)
        if fc == 6:
            self.store(start, qty)
            return bytes(frame)
        if fc == 0x10:
            for i in range(qty):
                self.store(start + i, struct.unpack(">H", frame[7 + 2 * i:9 + 2 * i])[0])
            return with_crc(frame[:6])
        return with_crc(bytes([slave, fc | 0x80, 1]))


class Bus:
    def __init__(self, devices, noise=0):
        self.devices = devices
        self.selected = None
        self.pending = b""
        self.noise = noise
        self.pieces = 0

    def receive(self, chunk):
        """Answers for the bytes that came in, frame by frame."""
        if not self.pending and len(chunk) == 1:
            # After a break: the device with that id answers, the others keep still.
            self.selected = self.find(chunk[0])
            return chunk if self.selected else b""
        self.pending += chunk
        out = b""
        while self.pending:
            size = self.frame_size(self.pending)
            if size is None:
                self.pending = b""
            elif len(self.pending) < size:
                break
            else:
                frame, self.pending = self.pending[:size], self.pending[size:]
                if self.selected is not None:
                    out += self.handle(self.selected, frame)
        return out

    def find(self, dev_id):
        return next((d for d in self.devices if d.id == dev_id), None)

    @staticmethod
    def frame_size(buf):
        cmd = buf[0]
        if cmd == 0x60:
            return 3
        if cmd in (0x61, 0x62):
            return 4
        if cmd == 0x63:
            return 6 + buf[3] if len(buf) >= 4 else 4
        if cmd in (38, 39):  # GETAIO: 26 channel; SETDIO: 27 state, no answer
            return 2
        if cmd == 40:  # GETDIO: 28 port
            return 2
        if cmd == 7:  # UNLOCK: 07 length(4)
            return 5
        if cmd == 4:  # LOAD: 04 offset(4) n data(n) crc(2)
            return 8 + buf[5] if len(buf) >= 6 else 6
        if cmd == 8:  # LOCK: 08 crc(2)
            return 3
        return None

    def handle(self, dev, frame):
        cmd = frame[0]
        if cmd == 39:
            dev.registers.setdefault(0, {})[39] = frame[1]
            return b""
        if cmd == 40:
            return bytes([40, frame[1], dev.registers.get(0, {}).get(39, 0)])
        if cmd == 38:
            space = dev.registers.get(0, {})
            reg = 0xA0 + 2 * frame[1]
            return bytes([38, frame[1], space[reg], space[reg + 1]]) if reg in space else b""
        if cmd in (7, 4, 8):
            return bytes([cmd, 0 if self.firmware(dev, frame) else 1])
        addr, reg = frame[1], frame[2]
        if not dev.has(addr):
            return b""
        if cmd == 0x60:
            return bytes([0x60]) + dev.read(addr, reg, 1)
        if cmd == 0x61:
            data = dev.read(addr, reg, frame[3])
            return bytes([0x61, frame[3]]) + with_crc(data)
        if cmd == 0x62:
            dev.write(addr, reg, frame[3:4])
            return bytes([0x62])
        payload = frame[4:-2]
        if crc16(payload) != struct.unpack("<H", frame[-2:])[0]:
            return b""
        dev.write(addr, reg, payload)
        return bytes([0x63, len(payload)]) + struct.pack("<H", crc16(payload))

    def firmware(self, dev, frame):
        """Takes a firmware image in order, piece by piece; false refuses the frame."""
        if frame[0] == 7:
            dev.loading = (struct.unpack("<I", frame[1:5])[0], bytearray())
            return True
        if not hasattr(dev, "loading"):
            return False
        length, image = dev.loading
        if frame[0] == 4:
            offset, data = struct.unpack("<I", frame[1:5])[0], bytearray(frame[6:-2])
            self.pieces += 1
            if self.pieces == self.noise:
                data[0] ^= 0x01
            if offset != len(image) or offset + len(data) > length or crc16(data) != struct.unpack("<H", frame[-2:])[0]:
                return False
            image += data
            return True
        if len(image) != length or crc16(image) != struct.unpack("<H", frame[1:3])[0]:
            return False
        dev.firmware = bytes(image)
        del dev.loading
        return True


def main():
    args = sys.argv[1:]
    noise = 0
    if args[:1] == ["--noise"]:
        noise, args = int(args[1]), args[2:]
    if len(args) < 2:
        sys.exit(__doc__)
    port = args[0]
    bus = Bus([dev for p in args[1:] for dev in load(p)], noise)
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(port):
        os.unlink(port)
    os.symlink(os.ttyname(slave), port)

    def stop(*_):
        if os.path.islink(port):
            os.unlink(port)
        sys.exit(0)

    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    print("LDSBus stand-in on %s: devices %s" % (port, ", ".join(str(d.id) for d in bus.devices)), flush=True)
    while True:
        select.select([master], [], [])
        answer = bus.receive(os.read(master, 4096))
        if answer:
            os.write(master, answer)


if __name__ == "__main__":
    main()
