using System;

namespace RuntimeSupport;

/// <summary>
/// An exception thrown when the OpenMP library is loaded into two different AppDomains.
/// </summary>
[Serializable]
class OpenMPWithMultipleAppdomainsException : Exception
{
    /// <summary>
    /// Carries no message or data of its own.
    /// </summary>
    public OpenMPWithMultipleAppdomainsException() : base() { }

    /// <summary>
    /// Needed so the exception can cross application domain boundaries by serialization.
    /// </summary>
    protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}
