using System.Collections.Generic;

/// <summary>
/// Data object: a bag of named values, read back with or without casts.
/// </summary>
public class DSO : Dictionary<string, dynamic> {
}
