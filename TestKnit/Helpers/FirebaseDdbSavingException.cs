/*
 * Exception type with the three usual constructors: none, a message, or a message wrapping an
 * inner exception.
 */
using System;

namespace TestKnit.Helpers
{
    public class FirebaseDdbSavingException : Exception
    {
        public FirebaseDdbSavingException()
        { }
        public FirebaseDdbSavingException(string name) : base(name)
        { }
        public FirebaseDdbSavingException(string name, Exception ex) : base(name, ex)
        { }
    }
}
