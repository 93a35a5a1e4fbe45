using System;

using System.Drawing;

namespace SOLVETRA.Math
{
    public class Calculations
    {
        /// <summary>
        /// Returns 0 for a null or empty list, which cannot be told apart from a real largest value
        /// of 0.
        /// </summary>
        public static int GetLargestNumber(params int[] numbers)
        {
            if (numbers == null || numbers.Length == 0)
            {
                return 0;
            }

            int largestNumber = numbers[0];

            for (int i = 1; i < numbers.Length; i++)
            {
                if (numbers[i] > largestNumber)
                {
                    largestNumber = numbers[i];
                }
            }

            return largestNumber;
        }

        /// <summary>
        /// Returns 0 for a null or empty list, just as GetLargestNumber does.
        /// </summary>
        public static int GetSmallestNumber(params int[] numbers)
        {
            if (numbers == null || numbers.Length == 0)
            {
                return 0;
            }

            int smallestNumber = numbers[0];

            for (int i = 1; i < numbers.Length; i++)
            {
                if (numbers[i] < smallestNumber)
                {
                    smallestNumber = numbers[i];
                }
            }

            return smallestNumber;
        }

        /// <summary>
        /// Evaluates a cubic Bezier curve from the first four definition points at evenly spaced t
        /// from 0 to 1, so the first and last points equal the end control points.
        /// </summary>
        public static Point[] CreateBezierSpline(Point[] definitionPoints, int numberOfPoints)
        {
            Point[] points = new Point[numberOfPoints];

            for (int i = 0; i < points.Length; i++)
            {
                // With numberOfPoints 5, t takes 0, 0.25, 0.5, 0.75 and 1. A count of 1 gives t 0,
                // the first control point.
                float t = (float)i / (float)System.Math.Max(1, points.Length - 1);

                float x = ((1.0f - t) * (1 - t) * (1 - t)) * definitionPoints[0].X +
                          3.0f * t * ((1.0f - t) * (1 - t) * definitionPoints[1].X) +
                          3.0f * t * t * ((1 - t) * definitionPoints[2].X) +
                          t * t * t * definitionPoints[3].X;

                float y = ((1.0f - t) * (1 - t) * (1 - t)) * definitionPoints[0].Y +
                          3.0f * t * ((1.0f - t) * (1 - t) * definitionPoints[1].Y) +
                          3.0f * t * t * ((1 - t) * definitionPoints[2].Y) +
                          t * t * t * definitionPoints[3].Y;

                // Coordinates are rounded to the nearest pixel, so close samples can land on the
                // same point.
                points[i] = new Point((int)System.Math.Round(x), (int)System.Math.Round(y));
            }

            return points;
        }

        /// <summary>
        /// Implements a generic value increase function.
        /// </summary>
        /// <param name="value">The value to be increased, e.g. 9.</param>
        /// <param name="increaseBy">The number by which the given value shall be increased, e.g. 2.</param>
        /// <param name="minimum">The minumum value that the given value can have, e.g. 0.</param>
        /// <param name="maximum">The maximum value that the given value can have, e.g. 10.</param>
        /// <returns>The increased value, e.g. 10.</returns>
        public static int Increase(int value, int increaseBy, int minimum, int maximum)
        {
            // The sum is not checked for overflow, so a wrapped result is then clamped as if it
            // were in range.
            int newValue = value + increaseBy;

            // A negative increaseBy can bring the value under the minimum; it is clamped there,
            // e.g. 1 - 3 with minimum 0 gives 0.
            if (newValue < minimum)
            {
                newValue = minimum;
            }
            else if (newValue > maximum)
            {
                newValue = maximum;
            }

            return newValue;
        }

        /// <summary>
        /// Implements a simple value increase function.
        /// </summary>
        /// <param name="value">The value to be increased, e.g. 9.</param>
        /// <param name="maximum">The maximum value that the given value can have, e.g. 10.</param>
        /// <returns>The increased value, e.g. 10.</returns>
        /// <remarks>
        /// <para>The minumum value is always 0.</para>
        /// </remarks>
        public static int Increase(int value, int maximum)
        {
            int newValue = value + 1;

            // Clamped to 0 and maximum as the remarks say.
            if (newValue < 0)
            {
                newValue = 0;
            }
            else if (newValue > maximum)
            {
                newValue = maximum;
            }

            return newValue;
        }
    }
}
