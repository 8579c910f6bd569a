namespace SystemInfrastructure
{
    #region Using Directives

    using System;
    using System.Collections;

    #endregion Using Directives

    /// <summary>
    /// The class containing details about a video frame that affect markup. 
    /// </summary>
    [Serializable]
    public class MarkupDetails
    {
        /// <summary>
        /// The time of this video frame.
        /// </summary>
        public DateTime mSnapshotTime;

        /// <summary>
        /// The amount of textual state markup.
        /// </summary>
        public int mTextMarkupCount = 0;

        /// <summary>
        /// Is an AOI currently drawn? Full rule set or not!
        /// </summary>
        public bool mMarkedUpAOI = false;

        /// <summary>
        /// The collection of all textual state to display at the frame.
        /// </summary>
        public ArrayList mMarkedUpText = new ArrayList();

        /// <summary>
        /// Constructs a MarkupDetails object for a particular time.
        /// </summary>
        /// <param name="snapshotTime">The time of the snapshot/video frame.</param>
        /// <param name="textMarkupCount">The amount of textual state to be displayed at this frame.</param>
        public MarkupDetails(DateTime snapshotTime, int textMarkupCount)
        {
            // Only time and count are set here; the AOI flag starts false and the text list starts
            // empty.
            mSnapshotTime = snapshotTime;
            mTextMarkupCount = textMarkupCount;
        }
    }
}
