/*
 * Builds relative folder paths for table data and bundles under a shared "GameData/" root, each
 * ending with a slash.
 */
namespace ZendaRa
{
    public class PathUtil
    {
        private static string GetGameDataPath()
        {
            return "GameData/";
        }

        public static string GetTableDataPath()
        {
            return GetGameDataPath() + "TableData/";
        }

        public static string GetBundleDataPath()
        {
            return GetGameDataPath() + "Bundles/";
        }
    }
}
