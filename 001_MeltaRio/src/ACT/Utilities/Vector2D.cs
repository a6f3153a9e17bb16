using System;

namespace ACT.Utilities
{
    /// <summary>
    /// Vector2D
    /// </summary>
    internal class Vector2D
    {
        #region Public & static Method

        /// <summary>
        /// Dot
        /// </summary>
        /// <param name="vl"></param>
        /// <param name="vr"></param>
        /// <returns></returns>
        public static double Dot(Vector2D vl, Vector2D vr)
        {
            return vl.X * vr.X + vl.Y * vr.Y;
        }

        /// <summary>
        /// Cross
        /// </summary>
        /// <param name="vl"></param>
        /// <param name="vr"></param>
        /// <returns></returns>
        public static double Cross(Vector2D vl, Vector2D vr)
        {
            return vl.X * vr.Y - vl.Y * vr.X;
        }

        /// <summary>
        /// Get distance of vertex2d
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double Distance(Vertex2D a, Vertex2D b)
        {
            return Math.Pow((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y), 0.5);
        }

        /// <summary>
        /// Get distance of vector from zero.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double Distance(Vector2D v)
        {
            return Math.Pow(v.X * v.X + v.Y * v.Y, 0.5);
        }

        /// <summary>
        /// Get distance of p to a-b.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double DistancePointToLine(Vertex2D p, Vertex2D a, Vertex2D b)
        {
            var vap = new Vector2D(a, p);
            var vab = new Vector2D(a, b);
            var vbp = new Vector2D(b, p);
            var vba = new Vector2D(b, a);

            // If p lies behind a, the nearest point is a itself.
            if (Dot(vab, vap) < Double.Epsilon)
            {
                return Distance(vap);
            }

            // If p lies past b, the nearest point is b.
            if (Dot(vba, vbp) < Double.Epsilon)
            {
                return Distance(vbp);
            }

            // The cross product divided by the base gives the height. For example, p=(0,1),
            // a=(0,0), b=(2,0) gives 2/2=1.
            var S = Math.Abs(Cross(vap, vab));
            var L = Math.Abs(Distance(a, b));

            return S / L;
        }

        /// <summary>
        /// Analyze p angle of a and b.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double Angle(Vertex2D p, Vertex2D a, Vertex2D b)
        {
            var v1 = new Vector2D(p, a);
            var v2 = new Vector2D(p, b);
            var c = Dot(v1, v2);
            // The signed angle from pa to pb, in radians within -π..π. A positive value means
            // counterclockwise.
            return Math.Atan2(Cross(v1, v2), c);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Create vector
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public Vector2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// Create vector from two vertex.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="t"></param>
		public Vector2D(Vertex2D s, Vertex2D t)
		{
			X = t.X - s.X;
			Y = t.Y - s.Y;
		}

		#endregion

		#region Public Method

		/// <summary>
		/// Rotate counterclockwise
		/// </summary>
		/// <param name="degree"></param>
		public Vector2D Rotate(double degree)
		{
			double x = X * Math.Cos(degree) - Y * Math.Sin(degree);
			double y = X * Math.Sin(degree) + Y * Math.Cos(degree);
			return new Vector2D(x, y);
		}

		/// <summary>
		/// Resize
		/// <remarks>倍率で</remarks>
		/// </summary>
		/// <param name="ratio"></param>
		public Vector2D Resize(double ratio)
		{
			double x = X * ratio;
			double y = Y * ratio;
			return new Vector2D(x, y);
		}

		#endregion

		#region Public Propepties

		/// <summary>
		/// X
		/// </summary>
		public double X { get; set; }

		/// <summary>
		/// Y
		/// </summary>
		public double Y { get; set; }

		#endregion
	}
}
