/*
 * An int tag with the same layout as the float tag. In named form it is the TAG_Int byte, the
 * name, then the value as 4 big-endian bytes. As a list element only those 4 bytes are written and
 * read.
 */
using System;
using System.IO;

namespace LibNbt.Tags {
    /// <summary>
    /// A named 32-bit integer
    /// </summary>
    public class NbtInt : NbtTag {
        public int Value { get; set; }

        public NbtInt() : this(String.Empty, 0) {
        }

        public NbtInt(string tagName, int value) {
            Name = tagName;
            Value = value;
        }

        internal override NbtTagType GetTagType() {
            return NbtTagType.TAG_Int;
        }

        internal override void ReadTag(Stream readStream) {
            ReadTag(readStream, true);
        }

        /// <summary>
        /// No type byte is read here, even though WriteTag writes one, so the stream's reader must
        /// consume it before calling.
        /// </summary>
        internal override void ReadTag(Stream readStream, bool readName) {
            if (readName) {
                Name = NbtBinary.ReadString(readStream);
            }
            Value = NbtBinary.ReadInt(readStream);
        }

        internal override void WriteData(Stream writeStream) {
            // WriteData writes the bare value with no type byte or name, which is the form NbtList
            // uses for its elements.
            NbtBinary.WriteInt(writeStream, Value);
        }

        internal override void WriteTag(Stream writeStream) {
            WriteTag(writeStream, true);
        }

        internal override void WriteTag(Stream writeStream, bool writeName) {
            writeStream.WriteByte((byte)NbtTagType.TAG_Int);
            if (writeName) {
                NbtBinary.WriteString(writeStream, Name);
            }
            WriteData(writeStream);
        }
    }
}
