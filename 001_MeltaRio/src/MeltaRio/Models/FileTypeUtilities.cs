/*
 * Maps each FileType to the file extension, with its leading dot, used for that type. Being an
 * extension method, it is called as type.GetName().
 */
namespace MeltaRio.Models
{
    /// <summary>
    /// ファイル種別ユーティリティ
    /// </summary>
    public static class FileTypeUtilities
    {
        /// <summary>
        /// 名前を取得
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetName(this FileType type)
        {
            switch (type)
            {
                // None and any value outside the listed cases, such as an integer cast to
                // FileType, both give an empty string, so callers cannot tell them apart by the
                // result.
                case FileType.None: return "";
                case FileType.Tsv: return ".txt";
                case FileType.Csv: return ".csv";
                case FileType.Xls: return ".xls";
                case FileType.Xlsx: return ".xlsx";
                case FileType.Document: return ".dcdata";
                case FileType.Workspace: return ".dcwork";
                case FileType.Json: return ".json";
                default: return "";
            }
        }
    }
}
