using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LDSBuslib.Misc
{
    public static class Converter
    {
        /// <summary>
        /// Lays the bytes over the struct as it is laid out in memory (the device image format).
        /// </summary>
        public static T ByteArrayToStruct<T>(byte[] bytes) where T : struct
        {
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// The struct's bytes as it is laid out in memory, Marshal.SizeOf bytes long.
        /// </summary>
        public static byte[] ObjectToByteArray(object obj)
        {
            byte[] bytes = new byte[Marshal.SizeOf(obj)];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(obj, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }
            return bytes;
        }

        /// <summary>
        /// The IEEE-754 bits of the value as a single-precision float.
        /// </summary>
        public static uint FloatToUInt32(double value)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes((float)value), 0);
        }

        /// <summary>
        /// The IEEE-754 half-precision bits of the value (the pH gain's 16-bit form), rounded to
        /// nearest; too small gives zero, too large infinity.
        /// </summary>
        public static short FloatToShort(double value)
        {
            uint bits = FloatToUInt32(value);
            int sign = (int)(bits >> 16) & 0x8000;
            int exponent = (int)((bits >> 23) & 0xFF) - 127 + 15;
            int mantissa = (int)(bits & 0x7FFFFF);
            if (exponent <= 0)
                return (short)sign;
            if (exponent >= 31)
                return (short)(sign | 0x7C00);
            return (short)(sign | ((exponent << 10) + ((mantissa + 0x1000) >> 13)));
        }

        /// <summary>
        /// The IEEE-754 bits of the value as a single-precision float, signed.
        /// </summary>
        public static int DoubleToInt32(double value)
        {
            return BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0);
        }

        /// <summary>
        /// Today's calibration date: Unix seconds, UTC.
        /// </summary>
        public static uint LDSUDate()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// The UUID as upper-case hex, safe in a file name.
        /// </summary>
        public static string GetDFUUID(byte[] uuid)
        {
            return BitConverter.ToString(uuid).Replace("-", "");
        }

        /// <summary>
        /// The name's bytes as ASCII, its NUL padding kept.
        /// </summary>
        public static string GetDFName(byte[] name)
        {
            return Encoding.ASCII.GetString(name);
        }

        /// <summary>
        /// True when the bit of the byte is set.
        /// </summary>
        public static bool Get(this byte value, int bit)
        {
            return (value & (1 << bit)) != 0;
        }

        /// <summary>
        /// Sets or clears one bit of the byte.
        /// </summary>
        public static void Set(ref byte value, int bit, bool on)
        {
            value = on ? (byte)(value | (1 << bit)) : (byte)(value & ~(1 << bit));
        }
    }
}
