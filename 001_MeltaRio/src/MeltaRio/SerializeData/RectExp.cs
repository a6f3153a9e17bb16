/*
 * Rectangle stored as a top-left corner (X, Y) plus Width and Height, all doubles. Left and Top
 * are aliases that read and write X and Y. They carry JsonIgnore, so System.Text.Json writes only
 * the four stored values and no coordinate appears twice.
 */
namespace MeltaRio.SerializeData
{
    /// <summary>
    /// 矩形情報の表現
    /// </summary>
    public class RectExp
    {
        public RectExp() { }
        public RectExp(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// X座標
        /// </summary>
        public double X
        {
            get;
            set;
        }
        /// <summary>
        /// Y座標
        /// </summary>
        public double Y
        {
            get;
            set;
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

        /// <summary>
        /// 左座標
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public double Left
        {
            // Setting Left moves the rectangle: X changes while Width stays, so the right edge
            // shifts by the same amount.
            get
            {
                return X;
            }
            set
            {
                X = value;
            }
        }

        /// <summary>
        /// 上座標
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public double Top
        {
            get
            {
                return Y;
            }
            set
            {
                Y = value;
            }
        }
    }
}
