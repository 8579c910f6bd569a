namespace SystemInfrastructure
{
    #region Using Directives

    using System;

    using Shared;

    using System.Collections;
    using System.Drawing;

    #endregion Using Directives

    /// <summary>
    /// Convenience class for creating event specifications.
    /// </summary>
    public class DefaultEventSpecifications
    {
        /// <summary>
        /// Returns a tripwire event specification with the given points and line cross direction.
        /// </summary>
        /// <param name="start">The start point of the tripwire.</param>
        /// <param name="end">The end point of the tripwire.</param>
        /// <param name="direction">The LineCrossDirection of the tripwire.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetTripwireEventSpec(PointF start, PointF end, LineCrossDirection direction)
        {
            // Each call makes a fresh Guid, so two specs built from the same points never share an
            // ID and never compare equal.
            EventSpecification ev = new EventSpecification("TripwireTestSpec", new EventID(Guid.NewGuid()));

            ev.Action = new CrossActionSpecification(new TripwireSpecification(start, end, direction));

            return ev;
        }

        /// <summary>
        /// Returns a tripwire event specification with the given points and line cross direction.
        /// </summary>
        /// <param name="start">The start point of the tripwire.</param>
        /// <param name="end">The end point of the tripwire.</param>
        /// <param name="direction">The LineCrossDirection of the tripwire.</param>
        /// <param name="classificationLabels">The classification labels for the event.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetTripwireClassificationEventSpec(PointF start, PointF end, LineCrossDirection direction, ArrayList classificationLabels)
        {
            EventSpecification ev = new EventSpecification("TripwireClassificationTestSpec", new EventID(Guid.NewGuid()));
            // Classification here always fires on each occurrence; use GetClassificationEventSpec
            // to choose first-only behavior.
            ClassificationTargetSpecification classification = new ClassificationTargetSpecification(FirstOnly.FIRE_ON_EACH_OCCURENCE, classificationLabels);

            ev.Action = new CrossActionSpecification(new TripwireSpecification(start, end, direction));
            // The target spec filters which targets can trigger the cross action, so only listed
            // labels fire this event.
            ev.TargetSpecs.Add(classification);

            return ev;
        }

        /// <summary>
        /// Gets a classification event specification.
        /// </summary>
        /// <param name="firstOnly">Enumeration specifying if the event should just occur the first time something of the specified classification occurs or if it occurs on every instance.</param>
        /// <param name="classificationLabels">The classifications to trigger the event.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetClassificationEventSpec(FirstOnly firstOnly, ArrayList classificationLabels)
        {
            EventSpecification ev = new EventSpecification("ClassificationTestSpec", new EventID(Guid.NewGuid()));
            ClassificationTargetSpecification classification = new ClassificationTargetSpecification(firstOnly, classificationLabels);

            ev.TargetSpecs.Add(classification);

            return ev;
        }

        /// <summary>
        /// Gets a classification event specification that triggers on all types of classification labels.
        /// </summary>
        /// <param name="firstOnly">Enumeration specifying if the event should just occur the first time something of the specified classification occurs or if it occurs on every instance.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetAllClassificationEventSpec(FirstOnly firstOnly)
        {
            // Shares its name with GetClassificationEventSpec, so the name alone does not tell the
            // two presets apart.
            EventSpecification ev = new EventSpecification("ClassificationTestSpec", new EventID(Guid.NewGuid()));
            // Lists every label explicitly; a label added to TargetClassificationLabel later would
            // not be matched unless added here.
            ClassificationTargetSpecification classification = new ClassificationTargetSpecification(
                firstOnly,
                Shared.TargetClassificationLabel.HUMAN,
                Shared.TargetClassificationLabel.HUMAN_GROUP,
                Shared.TargetClassificationLabel.VEHICLE,
                Shared.TargetClassificationLabel.UNKNOWN,
                Shared.TargetClassificationLabel.OTHER,
                Shared.TargetClassificationLabel.UNIDENTIFIED_CLOSE,
                Shared.TargetClassificationLabel.UNIDENTIFIED_DISTANT);

            ev.TargetSpecs.Add(classification);

            return ev;
        }

        /// <summary>
        /// Returns a ground plane area of interest event specification with the given points returns true if a target overlapped the area of interest.
        /// </summary>
        /// <param name="points">The points of the aoi polygon.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetGroundPlaneAreaOfInterestEventSpec(ArrayList points)
        {
            // Points go straight into PolygonF, so their order sets the polygon's edges.
            PolygonF aoi = new PolygonF(points);
            EventSpecification ev = new EventSpecification("GroundPlaneAreaOfInterestTestSpec", new EventID(Guid.NewGuid()));
            // A zero duration with ENTER fires as soon as a target enters, with no time spent
            // inside required.
            AreaActionSpecification action = new AreaActionSpecification(
                new GroundPlaneAreaOfInterestSpecification(aoi),
                TimeSpan.Zero,
                AoiEventType.ENTER);

            ev.Action = action;

            return ev;
        }

        /// <summary>
        /// Returns a ground plane area of interest event specification that goes off given a classification and points returns true if a target overlapped the area of interest.
        /// </summary>
        /// <param name="points">The points of the aoi polygon.</param>
        /// <param name="classificationLabels">The classifications to trigger the event.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetGroundPlaneAreaOfInterestClassificationEventSpec(ArrayList points, ArrayList classificationLabels)
        {
            PolygonF aoi = new PolygonF(points);
            // Same name as the unclassified ground-plane preset; only the added target spec
            // differs.
            EventSpecification ev = new EventSpecification("GroundPlaneAreaOfInterestTestSpec", new EventID(Guid.NewGuid()));
            AreaActionSpecification action = new AreaActionSpecification(
                new GroundPlaneAreaOfInterestSpecification(aoi),
                TimeSpan.Zero,
                AoiEventType.ENTER);
            ClassificationTargetSpecification classification = new ClassificationTargetSpecification(
                FirstOnly.FIRE_ON_EACH_OCCURENCE,
                classificationLabels);

            ev.TargetSpecs.Add(classification);
            ev.Action = action;

            return ev;
        }

        /// <summary>
        /// Returns an image plane area of interest event specification with the given points returns true if a target overlapped the area of interest.
        /// </summary>
        /// <param name="points">The points of the aoi polygon.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetImagePlaneAreaOfInterestEventSpec(ArrayList points)
        {
            PolygonF aoi = new PolygonF(points);
            EventSpecification ev = new EventSpecification("ImagePlaneAreaOfInterestTestSpec", new EventID(Guid.NewGuid()));
            // SOMEWHAT overlap is fixed for image-plane presets, so partial overlap of a target
            // with the area is enough.
            AreaActionSpecification action = new AreaActionSpecification(
                new ImagePlaneAreaOfInterestSpecification(AoiOverlap.SOMEWHAT, aoi),
                TimeSpan.Zero,
                AoiEventType.ENTER);

            ev.Action = action;

            return ev;
        }

        /// <summary>
        /// Returns an image plane area of interest event specification that goes off given a classification and points returns true if a target overlapped the area of interest.
        /// </summary>
        /// <param name="points">The points of the aoi polygon.</param>
        /// <param name="classificationLabels">The classifications to trigger the event.</param>
        /// <returns>The constructed spec.</returns>
        public static EventSpecification GetImagePlaneAreaOfInterestClassificationEventSpec(ArrayList points, ArrayList classificationLabels)
        {
            PolygonF aoi = new PolygonF(points);
            // Same name as the unclassified image-plane preset; the target spec list is the only
            // difference.
            EventSpecification ev = new EventSpecification("ImagePlaneAreaOfInterestTestSpec", new EventID(Guid.NewGuid()));
            AreaActionSpecification action = new AreaActionSpecification(
                new ImagePlaneAreaOfInterestSpecification(AoiOverlap.SOMEWHAT, aoi),
                TimeSpan.Zero,
                AoiEventType.ENTER);
            ClassificationTargetSpecification classification = new ClassificationTargetSpecification(
                FirstOnly.FIRE_ON_EACH_OCCURENCE,
                classificationLabels);

            ev.TargetSpecs.Add(classification);
            ev.Action = action;

            return ev;
        }
    }
}
