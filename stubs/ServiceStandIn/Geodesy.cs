// Stand-in helper: straight-line geometry on the GRS80 ellipsoid for the distance-calculation stand-in
// (not the real service's road-network calculation).
using System;
using System.Collections.Generic;

namespace ServiceStandIn
{
    public static class Geodesy
    {
        const double A = 6378137.0, F = 1 / 298.257222101, B = A * (1 - F), E2 = F * (2 - F);

        static double Rad(double deg) => deg * Math.PI / 180;

        /// <summary>Geodesic distance in metres (Vincenty's inverse formula on GRS80).</summary>
        public static double Distance((double Lon, double Lat) p, (double Lon, double Lat) q)
        {
            double l = Rad(q.Lon - p.Lon);
            double u1 = Math.Atan((1 - F) * Math.Tan(Rad(p.Lat))), u2 = Math.Atan((1 - F) * Math.Tan(Rad(q.Lat)));
            double sinU1 = Math.Sin(u1), cosU1 = Math.Cos(u1), sinU2 = Math.Sin(u2), cosU2 = Math.Cos(u2);
            double lambda = l, previous, sinSigma, cosSigma, sigma, cos2Alpha, cos2SigmaM;
            int iterations = 0;
            do
            {
                double sinL = Math.Sin(lambda), cosL = Math.Cos(lambda);
                sinSigma = Math.Sqrt(Math.Pow(cosU2 * sinL, 2) + Math.Pow(cosU1 * sinU2 - sinU1 * cosU2 * cosL, 2));
                if (sinSigma == 0) return 0;
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosL;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinL / sinSigma;
                cos2Alpha = 1 - sinAlpha * sinAlpha;
                cos2SigmaM = cos2Alpha == 0 ? 0 : cosSigma - 2 * sinU1 * sinU2 / cos2Alpha;
                double c = F / 16 * cos2Alpha * (4 + F * (4 - 3 * cos2Alpha));
                previous = lambda;
                lambda = l + (1 - c) * F * sinAlpha * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            } while (Math.Abs(lambda - previous) > 1e-12 && ++iterations < 200);
            double uu = cos2Alpha * (A * A - B * B) / (B * B);
            double a = 1 + uu / 16384 * (4096 + uu * (-768 + uu * (320 - 175 * uu)));
            double b = uu / 1024 * (256 + uu * (-128 + uu * (74 - 47 * uu)));
            double dSigma = b * sinSigma * (cos2SigmaM + b / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                - b / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            return B * a * (sigma - dSigma);
        }

        /// <summary>Closed ring of points at the given radius (metres), using the local radii of curvature.</summary>
        public static IEnumerable<(double Lon, double Lat)> Ring((double Lon, double Lat) centre, double radius, int count)
        {
            double s = Math.Sin(Rad(centre.Lat)), w = Math.Sqrt(1 - E2 * s * s);
            double m = A * (1 - E2) / (w * w * w), n = A / w;
            for (int i = 0; i <= count; i++)
            {
                double t = 2 * Math.PI * (i % count) / count;
                yield return (centre.Lon + radius * Math.Sin(t) / (n * Math.Cos(Rad(centre.Lat))) * 180 / Math.PI,
                              centre.Lat + radius * Math.Cos(t) / m * 180 / Math.PI);
            }
        }
    }
}
