using System;
using System.IO;
using LibNbt.Exceptions;
using LibNbt.Queries;

namespace LibNbt.Tags {
    /// <summary>
    /// Abstract base class for NbtTags
    /// </summary>
    public abstract class NbtTag {
        /// <summary>
        /// Constructor for NbtTag
        /// </summary>
        protected NbtTag() {
            // Starts as an empty string, so an unnamed tag only matches a query step whose name is
            // also empty.
            Name = String.Empty;
        }

        /// <summary>
        /// Gets the name of this tag
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the type of this tag
        /// </summary>
        /// <returns>The NbtTagType of this tag</returns>
        internal virtual NbtTagType GetTagType() {
            // Base tags report TAG_Unknown; concrete tags override this with their own type.
            return NbtTagType.TAG_Unknown;
        }

        /// <summary>
        /// Reads only the data for this tag
        /// </summary>
        /// <param name="readStream"></param>
        internal abstract void ReadTag(Stream readStream);

        /// <summary>
        /// Reads the tag from the stream, always reads the tag contents, optionally ignores tag name
        /// </summary>
        /// <param name="readStream">Stream to read from</param>
        /// <param name="readName">Whether to read the tag name from the stream</param>
        internal abstract void ReadTag(Stream readStream, bool readName);

        /// <summary>
        /// Writes the data for this tag to the given stream
        /// </summary>
        /// <param name="writeStream">Stream to write data to</param>
        internal abstract void WriteData(Stream writeStream);

        /// <summary>
        /// Writes the tag to the given stream
        /// </summary>
        /// <param name="writeStream">Stream to write tag to</param>
        internal abstract void WriteTag(Stream writeStream);

        /// <summary>
        /// Writes the tag to the given stream, optionally ignoring the tag name
        /// </summary>
        /// <param name="writeStream">Stream to write tag to</param>
        /// <param name="writeName">Whether to write the tag name</param>
        internal abstract void WriteTag(Stream writeStream, bool writeName);

        /// <summary>
        /// Queries the tag for its child with the given name of the given type; only called on tags which can have children
        /// </summary>
        /// <typeparam name="T">Type of tag to be fetched</typeparam>
        /// <param name="query">TagQuery object to expand on found tags</param>
        /// <returns>Tag with the name matching that of the one requested</returns>
        internal virtual T Query<T>(TagQuery query) where T : NbtTag {
            // Without the bypass, this tag's own name is checked against the next query step. With
            // bypassCheck set, the tag is returned without consuming a step.
            return Query<T>(query, false);
        }

        /// <summary>
        /// Queries the tag for its child with the given name of the given type; only called on tags which can have children
        /// </summary>
        /// <typeparam name="T">Type of tag to be fetched</typeparam>
        /// <param name="query">TagQuery object to expand on found tags</param>
        /// <returns>Tag with the name matching that of the one requested</returns>
        internal virtual T Query<T>(TagQuery query, bool bypassCheck) where T : NbtTag {
            // check name to determine whether or not to return this tag
            if (!bypassCheck) {
                // Next() consumes one path step. A name mismatch gives null rather than an
                // exception.
                if (!query.Next().Name.Equals(Name)) {
                    return null;
                }

                // if expecting more path, but don't have children, then throw exception
                if (query.Peek() != null) {
                    throw new NbtQueryException(String.Format("Attempt through non list type tag: {0}", Name));
                }
            }

            // return self
            return (T)this;
        }

        /// <summary>
        /// Queries the tag for its child with the given name of the given type
        /// </summary>
        /// <typeparam name="T">Type of tag to be fetched</typeparam>
        /// <param name="query">String query for the tag</param>
        /// <returns>Tag corresponding with the given query</returns>
        public virtual T Query<T>(string query) where T : NbtTag {
            TagQuery tagQuery = new TagQuery(query);
            // In this base version, a match that is not a T fails the cast with
            // InvalidCastException instead of returning null.
            return Query<T>(tagQuery);
        }

        /// <summary>
        /// Queries the tag for its child with the given name of unknown type
        /// </summary>
        /// <param name="query">String query for the tag</param>
        /// <returns>Tag corresponding with the given query</returns>
        public virtual NbtTag Query(string query) {
            // Asking for NbtTag accepts a match of any tag type.
            return Query<NbtTag>(query);
        }
    }
}
