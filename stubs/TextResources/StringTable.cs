// Stand-in for the program's hidden-string table. The real table holds the library's encoded
// strings; by the owner's rule nothing here decodes them or holds any text, so every lookup
// answers null. It must not throw: ReadYJK's static constructor calls it.
namespace TextResources
{
    public static class StringTable
    {
        public static string DecodeLookup(int offset)
        {
            return null;
        }
    }
}
