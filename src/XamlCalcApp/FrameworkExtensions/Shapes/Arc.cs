using System.Windows.Media;

namespace System.Windows.Shapes
{
    /// <summary>
    /// Closed elliptic arc (pie slice) around Center, from StartAngle to EndAngle (radians, clockwise on screen)
    /// </summary>
    public class Arc : Shape
    {
        public Point Center { get; set; }

        /// <summary>
        /// The x and y radius
        /// </summary>
        public Vector RadiusVector { get; set; }

        public double StartAngle { get; set; }

        public double EndAngle { get; set; }

        protected override Geometry DefiningGeometry
        {
            get
            {
                // The figure runs Center, then a line to the start point, then an arc to the end
                // point, then closes back to Center, forming a pie slice. The large-arc flag is
                // set when the sweep exceeds π, so a sweep of 4 rad takes the long way round.
                var figure = new PathFigure(Center, new PathSegment[]
                {
                    new LineSegment(PointAt(StartAngle), true),
                    new ArcSegment(PointAt(EndAngle), new Size(RadiusVector.X, RadiusVector.Y), 0,
                                   EndAngle - StartAngle > Math.PI, SweepDirection.Clockwise, true)
                }, true);

                return new PathGeometry(new PathFigure[] { figure });
            }
        }

        private Point PointAt(double angle)
        {
            // Angle 0 gives Center + (RadiusVector.X, 0). Because screen y grows downward, larger
            // angles move clockwise.
            return new Point(Center.X + RadiusVector.X * Math.Cos(angle), Center.Y + RadiusVector.Y * Math.Sin(angle));
        }
    }
}
