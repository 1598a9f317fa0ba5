using System.Resources;

namespace vLocFormsCppData
{
    /// <summary>
    /// The program's texts by id. Only the English table (Strings.resx) ships.
    /// </summary>
    public static class StringTable
    {
        private static readonly ResourceManager strings =
            new ResourceManager("vLocFormsCppData.Strings", typeof(StringTable).Assembly);

        public static string GetString(int id)
        {
            return strings.GetString(id.ToString());
        }
    }
}
