/*
 * One named step of a tag query, settable only inside the library.
 */
namespace LibNbt.Queries
{
    public class TagQueryToken
    {
        public string Name { get; internal set; }

        public TagQuery Query { get; internal set; }
    }
}
