using System.Collections.Generic;

internal class LookupCache
{
    /// <summary>
    /// Built on the first call to Regedit.EncryptionInfo or DencryptionInfo, then reused by every
    /// later call in the process.
    /// </summary>
    internal static Dictionary<string, int> EncodeLookup;
    internal static Dictionary<string, int> DecodeLookup;
}
