/*
 * A float tag. In named form it writes the type byte, the name string, then the 4 big-endian bytes
 * of the float. ReadTag starts at the name and reads no type byte, so whoever reads the stream
 * consumes that byte first. As a list element, writeName and readName are false, and the list
 * writes only the 4 bytes through WriteData.
 */
using System;
using System.IO;

namespace LibNbt.Tags {
    /// <summary>
    /// A named 32-bit float
    /// </summary>
    public class NbtFloat : NbtTag {
        public float Value { get; set; }

        /// <summary>
        /// Defaults to an unnamed tag holding 0.
        /// </summary>
        public NbtFloat() : this(String.Empty, 0f) {
        }

        public NbtFloat(string tagName, float value) {
            Name = tagName;
            Value = value;
        }

        internal override NbtTagType GetTagType() {
            return NbtTagType.TAG_Float;
        }

        internal override void ReadTag(Stream readStream) {
            // The one-argument overloads are the named form.
            ReadTag(readStream, true);
        }

        internal override void ReadTag(Stream readStream, bool readName) {
            if (readName) {
                Name = NbtBinary.ReadString(readStream);
            }
            Value = NbtBinary.ReadFloat(readStream);
        }

        internal override void WriteData(Stream writeStream) {
            NbtBinary.WriteFloat(writeStream, Value);
        }

        internal override void WriteTag(Stream writeStream) {
            WriteTag(writeStream, true);
        }

        internal override void WriteTag(Stream writeStream, bool writeName) {
            writeStream.WriteByte((byte)NbtTagType.TAG_Float);
            if (writeName) {
                NbtBinary.WriteString(writeStream, Name);
            }
            WriteData(writeStream);
        }
    }
}
