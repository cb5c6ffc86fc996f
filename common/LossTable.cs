using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DohertyBench
{
    /// <summary>
    /// A loss table is a text file of "GHz,dB" lines. The loss at a frequency is interpolated
    /// linearly between the two nearest points and held at the table's ends.
    /// </summary>
    internal static class LossTable
    {
        public static double LossAt(string path, double frequencyGHz)
        {
            double[][] points = File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0)
                .Select(line => line.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                .OrderBy(point => point[0])
                .ToArray();
            if (points.Length == 0)
                throw new FormatException(path + " holds no GHz,dB line.");
            if (frequencyGHz <= points[0][0])
                return points[0][1];
            for (int i = 1; i < points.Length; i++)
            {
                if (frequencyGHz <= points[i][0])
                {
                    double share = (frequencyGHz - points[i - 1][0]) / (points[i][0] - points[i - 1][0]);
                    return points[i - 1][1] + share * (points[i][1] - points[i - 1][1]);
                }
            }
            return points[points.Length - 1][1];
        }
    }
}
