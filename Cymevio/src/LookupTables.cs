/// <summary>
/// The static dictionary field has no initializer, so it reads as null until it is assigned.
/// </summary>
internal class LookupTables {
internal static System.Collections.Generic.Dictionary<string, int> NameIndex;
}
