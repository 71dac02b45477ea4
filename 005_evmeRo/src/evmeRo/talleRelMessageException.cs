/*
 * Exception subclass that only passes its message string to Exception.
 */
using System;
namespace evmeRo {
    public class talleRelMessageException : Exception {
        public talleRelMessageException (string pString)
            : base(pString) {
        }
    }
}
