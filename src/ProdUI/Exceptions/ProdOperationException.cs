/*
 * Thrown when a window, control or list item is not found, or by Act to carry an
 * InvalidOperationException's message.
 */
using System;

namespace ProdUI.Exceptions
{
    public class ProdOperationException : Exception
    {
        public ProdOperationException(string message) : base(message)
        {
        }
    }
}
