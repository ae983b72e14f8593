using System;

namespace PlayFab.UUnit
{
    /// <summary>
    /// Mark a public instance method as a UUnit test by setting this attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UUnitTestAttribute : Attribute
    {
       /// <summary>
       /// Takes no arguments; putting the attribute on a method is enough.
       /// </summary>
       public UUnitTestAttribute() { }
    }
}
