/*
 * Plain width/height pair of doubles; the parameterless constructor leaves both at 0 and the other
 * sets both at once.
 */
namespace MeltaRio.SerializeData
{
    /// <summary>
    /// サイズ情報の表現
    /// </summary>
    public class SizeExp
    {
        public SizeExp() { }
        public SizeExp(double width, double height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// 横サイズ
        /// </summary>
        public double Width
        {
            get;
            set;
        }
        /// <summary>
        /// 縦サイズ
        /// </summary>
        public double Height
        {
            get;
            set;
        }
    }
}
