/*
 * Exception type signalling a failed NBT tag query and carrying its message.
 */
namespace LibNbt.Exceptions
{
    using System;

    public class NbtQueryException : Exception
    {
        public NbtQueryException(string message) : base(message)
        {
        }
    }
}
