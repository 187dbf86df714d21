/*
 * Thrown by Prod.Act when an action ran but its check says it did not take effect.
 */
using System;

namespace ProdUI.Exceptions
{
    public class ProdVerificationException : Exception
    {
        public ProdVerificationException(string message) : base(message)
        {
        }
    }
}
