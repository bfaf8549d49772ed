/*
 * Reads and writes a compound tag and resolves paths through it. Reading takes an optional name,
 * clears the children, then reads type-prefixed children until TAG_End; each child is created by
 * NewTag, which accepts only int, float, list and compound. Writing emits the compound type byte,
 * the optional name, each child through its own WriteTag, then TAG_End. Query checks this tag's
 * name against a path step, then passes the rest of the path to the first child named by the next
 * step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LibNbt.Queries;

namespace LibNbt.Tags {
    /// <summary>
    /// A named set of child tags, written as the children followed by TAG_End
    /// </summary>
    public class NbtCompound : NbtTag {
        public List<NbtTag> Tags { get; protected set; }

        public NbtCompound() {
            Tags = new List<NbtTag>();
        }

        /// <summary>
        /// Gets the first child with the given name
        /// </summary>
        /// <returns>The child, or null when no child has that name and type</returns>
        public T Get<T>(string tagName) where T : NbtTag {
            // Scans in list order, so with duplicate names the first one wins; if that child has
            // another type the result is null, and later children are not searched.
            foreach (NbtTag tag in Tags) {
                if (tag.Name == tagName) {
                    return tag as T;
                }
            }
            return null;
        }

        internal override NbtTagType GetTagType() {
            return NbtTagType.TAG_Compound;
        }

        internal override void ReadTag(Stream readStream) {
            ReadTag(readStream, true);
        }

        internal override void ReadTag(Stream readStream, bool readName) {
            if (readName) {
                Name = NbtBinary.ReadString(readStream);
            }
            // Clearing first makes reading into a reused compound replace its children rather than
            // append to them.
            Tags.Clear();
            while (true) {
                NbtTagType type = NbtBinary.ReadTagType(readStream);
                if (type == NbtTagType.TAG_End) {
                    return;
                }
                // parentName only feeds the error message; for example, a TAG_Short child inside
                // "Level" fails with "Unsupported tag type TAG_Short in: Level".
                NbtTag tag = NewTag(type, Name);
                tag.ReadTag(readStream, true);
                Tags.Add(tag);
            }
        }

        /// <summary>
        /// An empty tag of a type this library reads
        /// </summary>
        internal static NbtTag NewTag(NbtTagType type, string parentName) {
            switch (type) {
                case NbtTagType.TAG_Int:
                    return new NbtInt();
                case NbtTagType.TAG_Float:
                    return new NbtFloat();
                case NbtTagType.TAG_List:
                    return new NbtList();
                case NbtTagType.TAG_Compound:
                    return new NbtCompound();
                default:
                    throw new InvalidDataException(String.Format("Unsupported tag type {0} in: {1}", type, parentName));
            }
        }

        internal override void WriteData(Stream writeStream) {
            foreach (NbtTag tag in Tags) {
                tag.WriteTag(writeStream, true);
            }
            // The end byte is written even with no children, so an empty compound is its header
            // followed by one zero byte.
            writeStream.WriteByte((byte)NbtTagType.TAG_End);
        }

        internal override void WriteTag(Stream writeStream) {
            WriteTag(writeStream, true);
        }

        internal override void WriteTag(Stream writeStream, bool writeName) {
            writeStream.WriteByte((byte)NbtTagType.TAG_Compound);
            if (writeName) {
                NbtBinary.WriteString(writeStream, Name);
            }
            WriteData(writeStream);
        }

        internal override T Query<T>(TagQuery query, bool bypassCheck) {
            // Same name check as a plain tag; then the next step names a child to descend into.
            if (!bypassCheck) {
                if (!query.Next().Name.Equals(Name)) {
                    return null;
                }
            }

            // Peek leaves the step unconsumed, so the matching child's query receives it as its
            // own name step.
            TagQueryToken nextToken = query.Peek();
            if (nextToken == null) {
                // With no steps left this compound is the target; the cast throws
                // InvalidCastException when T is not compatible with NbtCompound.
                return (T)(NbtTag)this;
            }
            foreach (NbtTag tag in Tags) {
                if (tag.Name.Equals(nextToken.Name)) {
                    return tag.Query<T>(query);
                }
            }
            // Only the first child with the step's name is tried; if its query returns null, no
            // sibling with the same name is tried.
            return null;
        }
    }
}
