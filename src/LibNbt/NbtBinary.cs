/*
 * Low-level NBT encoding shared by every tag. Integers go most significant byte first, and floats
 * pass their IEEE bits through the same integer path. Strings are a 2-byte big-endian length
 * followed by UTF-8 bytes. Every read goes through ReadBytes, which loops because Stream.Read may
 * return fewer bytes than asked. A stream that ends early raises EndOfStreamException rather than
 * yielding partial data.
 */
using System;
using System.IO;
using System.Text;

namespace LibNbt {
    /// <summary>
    /// Big-endian reads and writes shared by the tags
    /// </summary>
    internal static class NbtBinary {
        internal static byte[] ReadBytes(Stream readStream, int count) {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count) {
                int read = readStream.Read(buffer, offset, count - offset);
                if (read <= 0) {
                    throw new EndOfStreamException();
                }
                offset += read;
            }
            return buffer;
        }

        internal static NbtTagType ReadTagType(Stream readStream) {
            int type = readStream.ReadByte();
            if (type < 0) {
                throw new EndOfStreamException();
            }
            return (NbtTagType)type;
        }

        internal static int ReadInt(Stream readStream) {
            byte[] data = ReadBytes(readStream, 4);
            // Byte 0 is the most significant, so 00 00 01 02 reads as 258, and a first byte of
            // 0x80 or more gives a negative int.
            return (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
        }

        internal static void WriteInt(Stream writeStream, int value) {
            // Each cast keeps only the low 8 bits of its shift, so 258 is written as 00 00 01 02.
            writeStream.WriteByte((byte)(value >> 24));
            writeStream.WriteByte((byte)(value >> 16));
            writeStream.WriteByte((byte)(value >> 8));
            writeStream.WriteByte((byte)value);
        }

        internal static float ReadFloat(Stream readStream) {
            // The bits are reinterpreted, not converted, so 1.0f travels as 0x3F800000.
            return BitConverter.Int32BitsToSingle(ReadInt(readStream));
        }

        internal static void WriteFloat(Stream writeStream, float value) {
            WriteInt(writeStream, BitConverter.SingleToInt32Bits(value));
        }

        /// <summary>
        /// A string is an unsigned 2-byte length followed by that many UTF-8 bytes
        /// </summary>
        internal static string ReadString(Stream readStream) {
            byte[] length = ReadBytes(readStream, 2);
            // The length is unsigned, so strings run up to 65535 bytes, and a length of 0 reads as
            // an empty string.
            return Encoding.UTF8.GetString(ReadBytes(readStream, (length[0] << 8) | length[1]));
        }

        internal static void WriteString(Stream writeStream, string value) {
            // A null string is written as empty, and the limit counts UTF-8 bytes, not characters.
            byte[] data = Encoding.UTF8.GetBytes(value ?? String.Empty);
            if (data.Length > ushort.MaxValue) {
                throw new ArgumentException("String too long for NBT: " + data.Length + " bytes");
            }
            writeStream.WriteByte((byte)(data.Length >> 8));
            writeStream.WriteByte((byte)data.Length);
            writeStream.Write(data, 0, data.Length);
        }
    }
}
