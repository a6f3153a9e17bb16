/*
 * Computes geodesic distances between longitude/latitude points given in degrees on an IEllipsoid,
 * using either the iterative Vincenty formula or the Hubeny approximation. CreateDistanceCircle
 * repeatedly calls GetDistanceByVincenty, rotating and rescaling a Vector2D offset in degree space
 * until each point lies at the target distance. Bad input or non-convergence comes back as NaN
 * from Vincenty and as null from the circle builder.
 */
using System;
using System.Collections.Generic;

namespace ACT.Utilities.Distance
{
	/// <summary>
	/// 距離を計算する
	/// </summary>
	internal static class DistanceCalculator
	{
		/// <summary>
		/// Vincenty法の収束判定値
		/// </summary>
		private const double Vincenty_Epsilon = 1e-12;

		/// <summary>
		/// Vincenty法の最大ループ回数
		/// </summary>
		private const int max_loop2 = 100000;

		/// <summary>
		/// 距離計算by Vincenty
		/// </summary>
		/// <param name="ellipsoid"></param>
		/// <param name="lon1"></param>
		/// <param name="lat1"></param>
		/// <param name="lon2"></param>
		/// <param name="lat2"></param>
		/// <returns></returns>
		public static double GetDistanceByVincenty(IEllipsoid ellipsoid, double lon1, double lat1, double lon2, double lat2)
		{
			// Rounding to 12 decimals means the equality tests below compare rounded values, so
			// points that differ only beyond that precision count as identical.
			lon1 = Math.Round(lon1, 12);
			lat1 = Math.Round(lat1, 12);
			lon2 = Math.Round(lon2, 12);
			lat2 = Math.Round(lat2, 12);

			if (Math.Abs(lon1) > 180.0 || Math.Abs(lon2) > 180.0 ||
				Math.Abs(lat1) > 90.0 || Math.Abs(lat2) > 90.0)
			{
				return double.NaN;
			}

			// Identical points return 0 here, which also keeps sin_sigma from being zero in the
			// sinAlpha division.
			if (lon1 == lon2 && lat1 == lat2)
			{
				return 0.0;
			}

			double radLon1 = (lon1) * Math.PI / 180.0;
			double radLat1 = (lat1) * Math.PI / 180.0;
			double radLon2 = (lon2) * Math.PI / 180.0;
			double radLat2 = (lat2) * Math.PI / 180.0;

			double a = ellipsoid.A;
			double b = ellipsoid.B;
			double f = ellipsoid.F;

			double L = radLon2 - radLon1;
			double U1 = Math.Atan(((double)1 - f) * Math.Tan(radLat1));
			double U2 = Math.Atan(((double)1 - f) * Math.Tan(radLat2));

			double sinU1 = Math.Sin(U1);
			double cosU1 = Math.Cos(U1);
			double sinU2 = Math.Sin(U2);
			double cosU2 = Math.Cos(U2);

			double lambda = L;

			double lambda_new;

			double cosSqAlpha;
			double sin_sigma;
			double cos_sigma;
			double sigma;
			double sinAlpha;
			double cos2SigmaM;
			double C;

			int count = 0;

			do
			{
				count++;

				lambda_new = lambda;

				double cosLambda = Math.Cos(lambda);
				double sinLambda = Math.Sin(lambda);

				double num = Math.Sqrt(Math.Pow(cosU2 * (sinLambda), 2) +
									   Math.Pow(cosU1 * sinU2 - sinU1 * cosU2 * (cosLambda), 2));

				double den = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;

				sin_sigma = num;
				cos_sigma = den;

				sigma = Math.Atan2(sin_sigma, cos_sigma);

				sinAlpha = cosU1 * cosU2 * sinLambda / sin_sigma;

				cosSqAlpha = 1.0 - Math.Pow(sinAlpha, 2);

				// When the latitudes are equal, a fixed -1 is used in place of the formula that
				// divides by cosSqAlpha.
				if (lat1 == lat2)
				{
					cos2SigmaM = -1d;
				}
				else
				{
					cos2SigmaM = cos_sigma - (2 * sinU1 * sinU2) / cosSqAlpha;
				}

				C = f * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha)) / 16;

				lambda = L + (1 - C) * f * sinAlpha *
						 (sigma + C * sin_sigma * (cos2SigmaM + C * cos_sigma * (-1 + 2 * Math.Pow(cos2SigmaM, 2))));

				// A lambda beyond ±π is treated as divergence and reported as NaN.
				if (Math.Abs(lambda) > Math.PI)
				{
					return double.NaN;
				}
			} while (Math.Abs(lambda - lambda_new) > Vincenty_Epsilon && count <= max_loop2);

			// The loop also stops once count reaches 100001, and that case means the epsilon was
			// never reached.
			if (count > max_loop2)
			{
				return double.NaN;
			}

			// uSq is cos²α times (a²−b²)/b². A and B below turn it into series coefficients, so
			// the result is in the units of the ellipsoid axes.
			double uSq = cosSqAlpha * ((Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(b, 2));

			double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
			double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));

			double deltaSigma = B * sin_sigma * (cos2SigmaM +
				B / 4 * (cos_sigma * (-1 + 2 * Math.Pow(cos2SigmaM, 2)) -
				B / 6 * cos2SigmaM * (-3 + 4 * Math.Pow(sin_sigma, 2)) * (-3 + 4 * Math.Pow(cos2SigmaM, 2))));

			return b * A * (sigma - deltaSigma);
		}

		/// <summary>
		/// 距離計算によるHubeny
		/// </summary>
		/// <param name="ellipsoid"></param>
		/// <param name="lon1"></param>
		/// <param name="lat1"></param>
		/// <param name="lon2"></param>
		/// <param name="lat2"></param>
		/// <returns></returns>
		public static double GetDistanceByHubeny(IEllipsoid ellipsoid, double lon1, double lat1, double lon2, double lat2)
		{
			// 0.017453292519943295 is π/180. L and m are the absolute latitude and longitude
			// differences in radians, and phi is the mean latitude.
			double L = 0.017453292519943295 * Math.Abs(lat1 - lat2);
			double m = 0.017453292519943295 * Math.Abs(lon1 - lon2);
			double phi = 0.017453292519943295 * Math.Abs((lat1 + lat2) / 2);

			double sinphi = Math.Sin(phi);
			double cosphi = Math.Cos(phi);

			// Squaring the square root leaves e2 as (A²−B²)/A². M and N below are the meridian and
			// prime-vertical radii at phi.
			double e2 = Math.Pow(Math.Sqrt(
				(Math.Pow(ellipsoid.A, 2) - Math.Pow(ellipsoid.B, 2)) / Math.Pow(ellipsoid.A, 2)), 2);

			double W = Math.Sqrt(1 - e2 * Math.Pow(sinphi, 2));
			double M = ellipsoid.A * (1 - e2) / Math.Pow(W, 3);
			double N = ellipsoid.A / W;

			double num1 = Math.Pow(M * L, 2);
			double num2 = Math.Pow(N * cosphi * m, 2);


			double num = Math.Sqrt(num1 + num2);

			return num;

		}


		/// <summary>
		/// 指定距離の円周上の座標を回転角5度ごとに取得する。目標距離との誤差が0.1m未満になるまで拡縮した座標のリストを返却する。
		/// </summary>
		/// <param name="ellipsoid"></param>
		/// <param name="lon"></param>
		/// <param name="lat"></param>
		/// <param name="targetDistance"></param>
		/// <returns></returns>
		public static List<Tuple<double, double>> CreateDistanceCircle(IEllipsoid ellipsoid, double lon, double lat, double targetDistance)
		{
			var result = new List<Tuple<double, double>>();

			const double delta = 0.1; // 誤差
			const int interval = 5; // 回転角

			// Latitudes beyond ±80 are refused, and each ring point is checked against the same
			// limit below.
			if (Math.Abs(lon) > 180.0d || Math.Abs(lat) > 80.0d)
			{
				return null;
			}

			if (targetDistance < 0 || targetDistance > 9_999_000)
			{
				return null;
			}

			// The starting offset points north by delta, so 0.1 is used here as degrees, while
			// elsewhere it is the tolerance in metres.
			var topOfCircle = new Vector2D(new Vertex2D(lon, lat), new Vertex2D(lon, lat + delta));

			// 自転
			for (int rotation = 0; rotation < 360; rotation += interval)
			{
				// The angle is converted to radians. Steps of 5 degrees from 0 to 355 give 72
				// points, counterclockwise from north.
				var now = topOfCircle.Rotate(rotation * Math.PI / 180.0d);

				for (int i = 0; ; i++)
				{
					var currentDistance = DistanceCalculator.GetDistanceByVincenty(ellipsoid, lon, lat, lon + now.X, lat + now.Y);

					// 差分が誤差範囲なら終了
					if (Math.Abs(targetDistance - currentDistance) < delta)
					{
						break;
					}

					// The offset is scaled by target/current. For example, a 1,000 m target with a
					// first measurement near 11,000 m shrinks the offset to about 0.09 of its
					// length. A target of 0 collapses it to zero, for which Vincenty returns 0.
					now = now.Resize(targetDistance / currentDistance);

					// This check comes after the resize, so after 102 measurements without
					// convergence the whole ring is abandoned as null.
					if (i > 100)
					{
						return null;
					}
				}

				if (Math.Abs(lon + now.X) > 180.0d || Math.Abs(lat + now.Y) > 80.0d)
				{
					return null;
				}

				result.Add(new Tuple<double, double>(lon + now.X, lat + now.Y));
			}

			return result;
		}
	}
}
