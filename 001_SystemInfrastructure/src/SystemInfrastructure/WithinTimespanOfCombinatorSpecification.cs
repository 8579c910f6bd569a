namespace SystemInfrastructure
{
    #region Using Directives

    using System;
    using System.Collections;

    #endregion Using Directives

    /// <summary>
    /// A specification implementation that represents events that occur within a specified timespan near to another event.
    /// </summary>
    [Serializable]
    public class WithinTimespanOfCombinatorSpecification : DurationCombinatorSpecification
    {
        /// <summary>
        /// Parameterless constructor kept public for serialization; it sets no time span and adds
        /// no events.
        /// </summary>
        public WithinTimespanOfCombinatorSpecification()
        {
        }

        /// <summary>
        /// The constructor for the WithinTimespanOfCombinatorSpecification.
        /// </summary>
        /// <param name="t">The duration of the temporal span.</param>
        /// <param name="eventSpecifications">The event specifications associated with the span.</param>
        public WithinTimespanOfCombinatorSpecification(TimeSpan t, ArrayList eventSpecifications)
        {
            mTimeSpan = t;
            // The caller's ArrayList is stored as is, not copied, so later edits to it change this
            // combinator's events.
            mEventSpecs = eventSpecifications;
        }

        /// <summary>
        /// The constructor for the WithinTimespanOfCombinatorSpecification.
        /// </summary>
        /// <param name="t">The duration of the temporal span.</param>
        /// <param name="eventSpecification">The event specification associated with the span.</param>
        public WithinTimespanOfCombinatorSpecification(TimeSpan t, EventSpecification eventSpecification)
        {
            mTimeSpan = t;
            // Adds to the inherited mEventSpecs list rather than replacing it.
            mEventSpecs.Add(eventSpecification);
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <returns>The string rerpesentation.</returns>
        public override string ToString()
        {
            string s = "WithinTimespanOfCombinatorSpecification: ";

            // The time span is left out of the text, so two combinators differing only in duration
            // print the same.
            foreach (EventSpecification eventSpec in mEventSpecs)
            {
                s += eventSpec.ToString();
            }

            return s;
        }
    }
}
