using System;

/// <summary>
/// Marks a text for translation: the key a localization table needs a line for.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class Localizable : Attribute
{
}
