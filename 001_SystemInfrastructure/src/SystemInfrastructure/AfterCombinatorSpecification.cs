namespace SystemInfrastructure
{
    #region Using Directives

    using System;
    using System.Collections;

    #endregion Using Directives

    /// <summary>
    /// A specification implementation that represents events that occur after all of its childlren events occur within a specified temporal duration.
    /// </summary>
    [Serializable]
    public class AfterCombinatorSpecification : DurationCombinatorSpecification
    {
        /// <summary>
        /// Parameterless constructor left public so serializers can rebuild the object; it sets no
        /// time span and adds no events.
        /// </summary>
        public AfterCombinatorSpecification()
        {
        }

        /// <summary>
        /// The constructor for the AfterCombinatorSpecification.
        /// </summary>
        /// <param name="timeSpan">The time span for the rule description.</param>
        /// <param name="eventList">The event list for the after description.</param>
        public AfterCombinatorSpecification(TimeSpan timeSpan, params EventSpecification[] eventList)
        {
            // Events are copied one by one into mEventSpecs, so later changes to the caller's
            // array do not reach this combinator.
            mTimeSpan = timeSpan;
            foreach (EventSpecification eventSpec in eventList)
            {
                mEventSpecs.Add(eventSpec);
            }
        }

        /// <summary>
        /// The constructor for the AfterCombinatorSpecification.
        /// </summary>
        /// <param name="timeSpan">The time span for the rule description.</param>
        /// <param name="eventList">The event list for the after description.</param>
        public AfterCombinatorSpecification(TimeSpan timeSpan, ArrayList eventList)
        {
            mTimeSpan = timeSpan;
            // Each element is cast to EventSpecification; an ArrayList holding any other type
            // throws InvalidCastException here.
            foreach (EventSpecification eventSpec in eventList)
            {
                mEventSpecs.Add(eventSpec);
            }
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <returns>The string rerpesentation.</returns>
        public override string ToString()
        {
            string s = "AfterCombinatorSpecification: ";

            // Child events are appended back to back with no separator, and the time span is not
            // included in the text.
            foreach (EventSpecification eventSpec in mEventSpecs)
            {
                s += eventSpec.ToString();
            }

            return s;
        }
    }
}
