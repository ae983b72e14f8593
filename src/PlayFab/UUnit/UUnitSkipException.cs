/*
 * An exception type with no message, fields or extra behaviour.
 */
using System;

namespace PlayFab.UUnit
{
    public class UUnitSkipException : Exception
    {
        public UUnitSkipException() { }
    }
}
