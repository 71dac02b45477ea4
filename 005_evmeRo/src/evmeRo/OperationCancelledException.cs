/*
 * Exception subclass that only passes its message string to Exception.
 */
using System;
namespace evmeRo {
    public class OperationCancelledException : Exception {
        public OperationCancelledException (string pString)
            : base(pString) {
        }
    }
}
