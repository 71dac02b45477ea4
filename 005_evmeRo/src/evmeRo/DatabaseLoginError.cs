/*
 * Exception subclass that only passes its message string to Exception.
 */
using System;
namespace evmeRo {
    public class DatabaseLoginError : Exception {
        public DatabaseLoginError (string pString)
            : base(pString) {
        }
    }
}
