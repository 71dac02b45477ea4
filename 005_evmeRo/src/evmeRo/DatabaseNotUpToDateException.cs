/*
 * Exception subclass that only passes its message string to Exception.
 */
using System;
namespace evmeRo {
    public class DatabaseNotUpToDateException : Exception {
        public DatabaseNotUpToDateException (string pString)
            : base(pString) {
        }
    }
}
