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
        /// <summary>False, with the reason, when the table cannot be read.</summary>
        public static bool TryLossAt(string path, double frequencyGHz, out double loss, out string problem)
        {
            loss = 0;
            problem = "";
            try
            {
                double[][] points = File.ReadAllLines(path)
                    .Where(line => line.Trim().Length > 0)
                    .Select(line => line.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                    .OrderBy(point => point[0])
                    .ToArray();
                loss = points[points.Length - 1][1];
                if (frequencyGHz <= points[0][0])
                    loss = points[0][1];
                for (int i = 1; i < points.Length; i++)
                {
                    if (points[i - 1][0] < frequencyGHz && frequencyGHz <= points[i][0])
                        loss = points[i - 1][1] + (frequencyGHz - points[i - 1][0]) / (points[i][0] - points[i - 1][0]) * (points[i][1] - points[i - 1][1]);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                problem = "loss table " + path + " unreadable: " + e.Message;
                return false;
            }
        }
    }
}
