/*
 * Exception type that carries only a message, passed to the base Exception.
 */
using System;

namespace LantaRix
{
    public class StdOpenStorageException : Exception
    {
        public StdOpenStorageException(string Message) : base(Message) { }
    }
    
}
