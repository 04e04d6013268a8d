/*
 * Geometry helpers for turning a rectangle about its centre and taking bounds. RotatesAtCenter
 * shifts the corners so that the centre sits at the origin, rotates them, and shifts them back.
 * RectangleF and Spread can then give the float and whole-number bounding boxes of the result.
 */
using System;
using System.Linq;
using System.Drawing;

namespace CmdCommon
{
	public static class PointsExtensions
	{
		public static PointF[] RotatesAtCenter(this RectangleF rect, double angle)
		{
			var center = rect.Center();
			// The angle is in radians: a 2 by 2 square at the origin turned by π/2 moves corner
			// (0,0) to about (2,0).
			return Rotates(Points(rect).Offsets(-center.X, -center.Y), angle).Offsets(center.X, center.Y);
		}

		public static PointF Center(this RectangleF rect)
			=> new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

		public static PointF[] Points(this RectangleF rect)
		{
			// Corners come in the order top-left, top-right, bottom-left, bottom-right, not around
			// the edge.
			return new PointF[]
			{
				new PointF(rect.Left, rect.Top),
				new PointF(rect.Right, rect.Top),
				new PointF(rect.Left, rect.Bottom),
				new PointF(rect.Right, rect.Bottom)
			};
		}

		/// <summary>
		/// Rounds away from zero, for example -1.2 gives -2 and 1.2 gives 2.
		/// </summary>
		private static int Spread(this float num) => num < 0f ? (int)Math.Floor(num) : (int)Math.Ceiling(num);
		private static int Spread(this double num) => num < 0.0 ? (int)Math.Floor(num) : (int)Math.Ceiling(num);

		public static Rectangle Spread(this RectangleF rect)
		{
			// Left and top round down, so a fraction such as 1.2 gives 1 and stays covered.
			int left = (int)Math.Floor(rect.Left);
			int right = rect.Right.Spread();
			int top = (int)Math.Floor(rect.Top);
			int bottom = rect.Bottom.Spread();

			// For a rectangle at x 1.2 with width 2.5, the right edge 3.7 becomes 4 and the left
			// edge becomes 1, giving width 3.
			return new Rectangle(left, top, right - left, bottom - top);
		}

		public static RectangleF RectangleF(this PointF[] pts)
		{
			// An empty array makes Min throw InvalidOperationException.
			float left = pts.Select(pt => pt.X).Min();
			float right = pts.Select(pt => pt.X).Max();
			float top = pts.Select(pt => pt.Y).Min();
			float bottom = pts.Select(pt => pt.Y).Max();
			return new RectangleF(left, top, right - left, bottom - top);
		}

		public static PointF[] Offsets(this PointF[] pts, float cx, float cy)
		{
			return pts.Select(p => new PointF(p.X + cx, p.Y + cy)).ToArray();
		}

		public static PointF[] Rotates(this PointF[] pts, double angle)
		{
			var cos = (float)Math.Cos(angle);
			var sin = (float)Math.Sin(angle);
			return pts.Select(p => new PointF(
				p.X * cos - p.Y * sin,
				p.X * sin + p.Y * cos)).ToArray();
		}
	}
}
