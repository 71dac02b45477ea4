/*
 * Exception subclass that only passes its message string to Exception.
 */
using System;
namespace evmeRo {
    public class ConfigurationFileErrorException : Exception {
        public ConfigurationFileErrorException(string pString)
            : base(pString) {
        }
    }
}
