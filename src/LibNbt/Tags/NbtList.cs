/*
 * A list tag. Its payload is one type byte for all the elements, a 4-byte big-endian count, then
 * each element's bare data with no type byte or name. ReadTag rebuilds each element through
 * NbtCompound.NewTag using the stored ListType and has it read without a name. WriteData writes
 * each tag's own data as it stands, so the elements must match ListType for the list to read back
 * correctly.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LibNbt.Tags {
    /// <summary>
    /// A named list of unnamed tags of one type, written as the type, the count and the tags' data
    /// </summary>
    public class NbtList : NbtTag {
        public List<NbtTag> Tags { get; protected set; }
        public NbtTagType ListType { get; set; }

        public NbtList() : this(String.Empty) {
        }

        public NbtList(string tagName) {
            Name = tagName;
            Tags = new List<NbtTag>();
            // A new list defaults its element type to TAG_Compound.
            ListType = NbtTagType.TAG_Compound;
        }

        internal override NbtTagType GetTagType() {
            return NbtTagType.TAG_List;
        }

        internal override void ReadTag(Stream readStream) {
            ReadTag(readStream, true);
        }

        internal override void ReadTag(Stream readStream, bool readName) {
            if (readName) {
                Name = NbtBinary.ReadString(readStream);
            }
            ListType = NbtBinary.ReadTagType(readStream);
            // A count of zero or less reads no elements.
            int count = NbtBinary.ReadInt(readStream);
            // Reading replaces any tags already held rather than appending to them.
            Tags.Clear();
            for (int i = 0; i < count; i++) {
                // Each element is created from ListType, since the elements themselves carry no
                // type byte.
                NbtTag tag = NbtCompound.NewTag(ListType, Name);
                tag.ReadTag(readStream, false);
                Tags.Add(tag);
            }
        }

        internal override void WriteData(Stream writeStream) {
            // ListType is written as set, not taken from the tags, so an empty list still records
            // an element type.
            writeStream.WriteByte((byte)ListType);
            NbtBinary.WriteInt(writeStream, Tags.Count);
            foreach (NbtTag tag in Tags) {
                tag.WriteData(writeStream);
            }
        }

        internal override void WriteTag(Stream writeStream) {
            WriteTag(writeStream, true);
        }

        internal override void WriteTag(Stream writeStream, bool writeName) {
            writeStream.WriteByte((byte)NbtTagType.TAG_List);
            if (writeName) {
                NbtBinary.WriteString(writeStream, Name);
            }
            WriteData(writeStream);
        }
    }
}
