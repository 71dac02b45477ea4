/*
 * Defines an exception type whose construction writes a fixed console line.
 */
using System;

namespace PrinterModule
{
    public class DemoException : Exception
    {
        public DemoException(string str)
        {
            // Prints at construction, even if the exception is never thrown.
            Console.WriteLine("User defined exception");
        }


    }
}
