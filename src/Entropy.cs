/// <summary>
/// The number that StringResources mixes into the key of the encoded string table. It belongs to
/// the table in Resources\Strings.bin and changes whenever that table is written again.
/// </summary>
internal static class Entropy
{
    internal static long iw()
    {
        return -1434683324L;
    }
}
