using System;
using System.Collections.Generic;

namespace LibNbt.Queries {
    /// <summary>
    /// A tag path such as "/root/child/name", split into one token per step
    /// </summary>
    public class TagQuery {
        private readonly List<TagQueryToken> _tokens = new List<TagQueryToken>();
        private int _currentIndex;

        /// <summary>
        /// Builds the query; a leading slash gives an empty first step, which matches an unnamed root tag
        /// </summary>
        /// <param name="query">Path of tag names separated by '/'</param>
        public TagQuery(string query) {
            foreach (string part in (query ?? String.Empty).Split('/')) {
                _tokens.Add(new TagQueryToken { Name = part, Query = this });
            }
        }

        /// <summary>
        /// Consumes and returns the next step, or null when the path is used up
        /// </summary>
        public TagQueryToken Next() {
            if (_currentIndex >= _tokens.Count) {
                return null;
            }
            return _tokens[_currentIndex++];
        }

        /// <summary>
        /// Returns the next step without consuming it, or null when the path is used up
        /// </summary>
        public TagQueryToken Peek() {
            if (_currentIndex >= _tokens.Count) {
                return null;
            }
            return _tokens[_currentIndex];
        }
    }
}
