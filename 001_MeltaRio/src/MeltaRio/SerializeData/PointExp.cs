/*
 * Plain X/Y pair of doubles; the parameterless constructor leaves both at 0 so the properties can
 * be filled one by one, and the other sets both at once.
 */
namespace MeltaRio.SerializeData
{
    /// <summary>
    /// 座標情報の表現
    /// </summary>
    public class PointExp
    {
        public PointExp() { }
        public PointExp(double x, double y)
        {
            X = x;
            Y = y;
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
    }
}
