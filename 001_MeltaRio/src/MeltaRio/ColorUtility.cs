/*
 * Hands out colour codes from a fixed palette at random, with no code repeated until the whole
 * palette has been used, and makes darker versions of a colour code. The palette, the record of
 * codes already handed out and the random generator are all static, so every caller in the program
 * draws from the same cycle.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using ACT.ActMapIxtador;
using ACT.Win32Api;

namespace MeltaRio
{
    /// <summary>
    /// 色計算のユーティリティクラス
    /// </summary>
    public class ColorUtility
    {
        /// <summary>
        /// ランダムによる色取得
        /// </summary>
        /// <returns>色コード</returns>
        public static string GetRandomColorCode()
        {
            // Once every palette entry has been handed out, the record is cleared and a new cycle
            // starts. With the 45 entries here, the 46th call starts the second cycle.
            if (useColorCodeList_.Count == colorCodeList_.Count)
            {
                useColorCodeList_.Clear();
            }

            int number = random_.Next(colorCodeList_.Count);

            // Draws random indices until one lands on a code not yet used in this cycle. Late in a
            // cycle most draws hit used codes: with one code left, each draw succeeds with a
            // chance of 1 in 45.
            while (useColorCodeList_.Contains(colorCodeList_[number]))
            {
                number = random_.Next(colorCodeList_.Count);
            }

            // Recording the code here is what keeps it from being returned again before the next
            // reset.
            useColorCodeList_.Add(colorCodeList_[number]);

            return colorCodeList_[number];
        }

        /// <summary>
        /// 濃い色へ変換
        /// </summary>
        /// <param name="colorCode">色コード</param>
        /// <returns>色コード</returns>
        public static string ConvertToDarker(string colorCode)
        {
            // Parses the HTML colour string, darkens the colour by ControlPaint.Dark with a factor
            // of 0.3 and formats the result back as an HTML colour string.
            return System.Drawing.ColorTranslator.ToHtml(ControlPaint.Dark(System.Drawing.ColorTranslator.FromHtml(colorCode), 0.3f));
        }

        #region Static Variables

        /// <summary>
        /// ランダム
        /// </summary>
        private static readonly System.Random random_ = new System.Random();

        /// <summary>
        /// 利用中の色配列
        /// </summary>
        private static readonly List<string> useColorCodeList_ = new List<string>();

        /// <summary>
        /// 色の配列
        /// </summary>
        private static readonly List<string> colorCodeList_ = new List<string>
        {
            "#00ccff",
            "#00ffff",
            "#99cc66",
            "#99cc99",
            "#99cccc",
            "#99ccff",
            "#99ff66",
            "#cc99ff",
            "#cccc00",
            "#cccc99",
            "#ccccff",
            "#ccff00",
            "#ccff99",
            "#ccffcc",
            "#ccffff",
            "#ff9999",
            "#ff99cc",
            "#ff99ff",
            "#ffcc00",
            "#ffcc99",
            "#ffcccc",
            "#ffccff",
            "#ffff00",
            "#0099ff",
            "#00cc00",
            "#00cc99",
            "#00cccc",
            "#00ff00",
            "#00ff99",
            "#00ffcc",
            "#339999",
            "#3399cc",
            "#cc66ff",
            "#cc9900",
            "#cc9966",
            "#cc9999",
            "#cc99cc",
            "#ff33ff",
            "#ff6600",
            "#ff6666",
            "#ff6699",
            "#ff66cc",
            "#ff66ff",
            "#ff9900",
            "#ff9966",
        };

        #endregion
    }
}
