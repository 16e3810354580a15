using System.Drawing;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Vallevan.Diagrams.Utils
{
    using Vallevan.Diagrams.Resources;
    using Netron.GraphLib;

    public class ShapeUtils
    {
        public static PointF Left(Shape s)
        {
            return new PointF(s.X, s.Y + s.Rectangle.Height / 2);
        }
        public static PointF Right(Shape s)
        {
            return new PointF(s.X + s.Width, s.Y + s.Rectangle.Height / 2);
        }
        public static PointF Top(Shape s)
        {
            return new PointF(s.X + s.Width / 2, s.Y);
        }
        public static PointF Bottom(Shape s)
        {
            return new PointF(s.X + s.Width / 2, s.Y + s.Rectangle.Height);
        }

        public static float Distance(PointF a, PointF b)
        {
            float x = a.X - b.X;
            float y = a.Y - b.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Make a best point in the shape table for connected a relations.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="point">The puntual initial.</param>
        /// <param name="min">The minimun distanse.</param>
        /// <param name="location">The connector located at distance min.</param>
        /// <returns>a produce point </returns>
        public static PointF NearestPoint(Shape shape, PointF point, out float min, out ConnectorLocation location)
        {
            List<PointF> dic = new List<PointF>();
            dic.Add(Right(shape));
            dic.Add(Left(shape));
            dic.Add(Top(shape));
            dic.Add(Bottom(shape));
            PointF result = dic[0];
            min = 0;
            location = ConnectorLocation.Left;
            ConnectorLocation[] array = new ConnectorLocation[4];
            array[0] = ConnectorLocation.Right;
            array[1] = ConnectorLocation.Left;
            array[2] = ConnectorLocation.Top;
            array[3] = ConnectorLocation.Bottom;
            int index = 0;
            // Location is taken by position in the candidate list.
            foreach (PointF var in dic) 
            {
                float dis = Distance(var, point);
                    // A zero distance counts as not yet found, so an exact hit is overwritten by
                    // the next candidate.
                    if (min == 0 || dis < min)
                    {
                        min = dis;
                        location = array[index];
                        result = var;
                    }
                    index++;
            }
            return result;
        }
        /// <summary>
        /// Get the best pair points, for link with other shape.
        /// </summary>
        /// <param name="source">The source shape.</param>
        /// <param name="target">The target shape.</param>
        /// <param name="sourcePoint">The nearest point on the source shape.</param>
        /// <param name="targetPoint">The nearest point on the target shape.</param>
        /// <param name="location">The connector location on the target shape.</param>
        /// <param name="sourceLocation">The connector location on the source shape.</param>
        public static void BestDistance(Shape source, Shape target, out PointF sourcePoint, out PointF targetPoint, out ConnectorLocation location,out ConnectorLocation sourceLocation)
        {
            sourcePoint=Left(source);
            targetPoint=Left(target);
            List<PointF> list=new List<PointF>();
            list.Add(Left(target));
            list.Add(Right(target));
            list.Add(Top(target));
            list.Add(Bottom(target));
            ConnectorLocation[] array = new ConnectorLocation[4];
            array[0] = ConnectorLocation.Left;
            array[1] = ConnectorLocation.Right;
            array[2] = ConnectorLocation.Top;
            array[3] = ConnectorLocation.Bottom;
            float f = 0;
            sourceLocation = ConnectorLocation.Left;
            int index = 0;
            int indexFirst = 0;
            foreach (PointF point in list)
            {
                float min;
                ConnectorLocation loc;
                PointF pRef = ShapeUtils.NearestPoint(source, point, out  min, out  loc);
                if (f == 0 || min < f)
                {
                    sourcePoint = pRef;
                    sourceLocation = loc;
                    targetPoint = point;
                    f = min;
                    indexFirst = index;
                }
                index++;

            }
            location=array[indexFirst];

        }
         /// <summary>
        /// Tests whether or not two line segments intersect.
        /// </summary>
        /// <param name="line1Point1">The point on the left at the first line.</param>
        /// <param name="line1Point2">The point on the right at the first line.</param>
        /// <param name="line2Point1">The point on the left at the second line.</param>
        /// <param name="line2Point2">The point on the right at the second line.</param>
        /// <param name="intersection">This is set to the intersect, if one is found.</param>
        /// <returns>True if the line segments intersect.</returns>
        public static bool Intersects(
PointF line1Point1, PointF line1Point2, PointF line2Point1, PointF line2Point2, ref PointF intersection
   )
        {
            double d = ((line1Point1.Y - line2Point1.Y) * (line2Point2.X - line2Point1.X)) - ((line1Point1.X - line2Point1.X) * (line2Point2.Y - line2Point1.Y));
            double d2 = ((line1Point2.X - line1Point1.X) * (line2Point2.Y - line2Point1.Y)) - ((line1Point2.Y - line1Point1.Y) * (line2Point2.X - line2Point1.X));
            // A zero denominator means the segments are parallel or collinear, which counts as no
            // intersection.
            if (d2 == 0.0)
            {
                return false;
            }
            double d3 = d / d2;
            d = ((line1Point1.Y - line2Point1.Y) * (line1Point2.X - line1Point1.X)) - ((line1Point1.X - line2Point1.X) * (line1Point2.Y - line1Point1.Y));
            double d4 = d / d2;
            // Both parameters must lie in 0..1 so the crossing falls within both segments, not
            // just on the infinite lines.
            if ((((d3 < 0.0) || (d3 > 1.0)) || (d4 < 0.0)) || (d4 > 1.0))
            {
                return false;
            }
            // The 0.5 added to each coordinate shifts the result half a pixel rather than rounding
            // it.
            intersection.X = line1Point1.X + ((float)(0.5 + (d3 * (line1Point2.X - line1Point1.X))));
            intersection.Y = line1Point1.Y + ((float)(0.5 + (d3 * (line1Point2.Y - line1Point1.Y))));
            return true;
        }
    }
}
