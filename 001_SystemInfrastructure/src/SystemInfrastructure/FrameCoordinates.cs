namespace SystemInfrastructure
{
    #region Using Directives

    using System.Drawing;

    #endregion Using Directives

    /// <summary>
    /// Useful constants for specifying screen locations.
    /// </summary>
    public class FrameCoordinates
    {
        /// <summary>
        /// The largest float below 1.0, keeping right and bottom points strictly inside the
        /// normalized 0 to 1 frame.
        /// </summary>
        public const float AlmostOne = 0.99999994f;

        /// <summary>
        /// Upper left.
        /// </summary>
        public static readonly PointF UpperLeft = new PointF(0.0001f, 0.00011f);

        /// <summary>
        /// Upper right.
        /// </summary>
        public static readonly PointF UpperRight = new PointF(FrameCoordinates.AlmostOne - 0.0001f, 0.00011f);

        /// <summary>
        /// Lower left.
        /// </summary>
        public static readonly PointF LowerLeft = new PointF(0.0001f, FrameCoordinates.AlmostOne - 0.00011f);

        /// <summary>
        /// Lower right.
        /// </summary>
        public static readonly PointF LowerRight = new PointF(FrameCoordinates.AlmostOne - 0.0001f, FrameCoordinates.AlmostOne - 0.00011f);

        /// <summary>
        /// Center.
        /// </summary>
        public static readonly PointF Center = new PointF(FrameCoordinates.AlmostOne / 2.0f, FrameCoordinates.AlmostOne / 2.0f);

        /// <summary>
        /// Upper center.
        /// </summary>
        public static readonly PointF UpperCenter = new PointF(FrameCoordinates.AlmostOne / 2.0f, 0.00011f);

        /// <summary>
        /// Lower center.
        /// </summary>
        public static readonly PointF LowerCenter = new PointF(FrameCoordinates.AlmostOne / 2.0f, FrameCoordinates.AlmostOne - 0.00011f);

        /// <summary>
        /// Center left.
        /// </summary>
        public static readonly PointF CenterLeft = new PointF(0.0001f, FrameCoordinates.AlmostOne / 2.0f);

        /// <summary>
        /// Center right.
        /// </summary>
        public static readonly PointF CenterRight = new PointF(FrameCoordinates.AlmostOne - 0.0001f, FrameCoordinates.AlmostOne / 2.0f);
    }
}
