using System;

/// <summary>
/// Marks a class as a network protocol message.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ProtocolAttribute : Attribute
{
}
