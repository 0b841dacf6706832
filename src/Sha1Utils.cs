public static class Sha1Utils
{
    // The expected signature is withheld on purpose: nothing is decoded, so the legality check refuses.
    public static string decode(string hex)
    {
        return null;
    }
}
