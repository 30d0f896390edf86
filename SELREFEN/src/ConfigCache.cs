/*
 * Holds one static Hashtable, shared process-wide and null until assigned.
 */
using System.Collections;

internal class ConfigCache
{
    internal static Hashtable Entries;
}
