/*
 * EventSpecification gathers the parts of one event rule: name, ID, description, effect, target
 * specs, action, temporal spec and combinator. ToString joins each part's own text, Equals
 * compares the parts one by one, and GetHashCode uses only the ID.
 */
namespace SystemInfrastructure
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Xml.Serialization;

    #endregion Using Directives

    /// <summary>
    /// Class that defines VIEWING event specifications, combinations of specifications compose compound event specifications.
    /// </summary>
    [Serializable]
    public class EventSpecification
    {
        public string Name;
        public EventID ID;
        public string Description;
        /// <summary>
        /// Effect, Action, TemporalSpec and Combinator start as placeholder objects rather than
        /// null, because ToString calls ToString on each of them directly and would throw on a
        /// null.
        /// </summary>
        public EffectSpecification Effect = new NoEffectSpecification();

        /// <summary>
        /// The ArrayList is untyped, so this attribute tells XmlSerializer to write and read its
        /// elements as TargetSpecification.
        /// </summary>
        [XmlArrayItem(typeof(TargetSpecification))]
        public ArrayList TargetSpecs = new ArrayList();

        public ActionSpecification Action = new NoActionSpecification();
        public TemporalSpecification TemporalSpec = new NoTemporalSpecification();
        public CombinatorSpecification Combinator = new NoCombinatorSpecification();

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Name and ID stay unset here.
        /// </summary>
        public EventSpecification()
        {
        }

        public EventSpecification(string name, EventID id)
        {
            Name = name;
            ID = id;
        }

        /// <summary>
        /// The string representation of the spec.
        /// </summary>
        /// <returns>The string representation of the spec.</returns>
        public override string ToString()
        {
            string s = "\nEventSpecification ID " + this.ID.ToString() + ": \n";

            s += Effect.ToString() + "\n";
            for (int i = 0; i < TargetSpecs.Count; i++)
            {
                s += TargetSpecs[i].ToString();
            }
            s += "\n";
            s += Action.ToString() + "\n";
            s += TemporalSpec.ToString() + "\n";
            s += Combinator.ToString() + "\n";

            return s;
        }

        /// <summary>
        /// Two nulls are equal, and a null x with a non-null y is not. Otherwise the instance
        /// Equals decides, and it returns false for a null y.
        /// </summary>
        public static bool Equals(EventSpecification x, EventSpecification y)
        {
            // Check for null values.
            if ((x == null) && (y == null))
            {
                return true;
            }
            else if (x == null)
            {
                return false;
            }
            else
                return x.Equals(y);
        }

        /// <summary>
        /// The implementation of equals.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns>True if its equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so a derived instance never equals a base
            // instance. Description is never compared.
            if ((obj == null) || !this.GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                EventSpecification specification = obj as EventSpecification;
                if (specification == null)
                {
                    return false;
                }

                if (specification.Name != this.Name)
                {
                    return false;
                }
                // ID, Effect, Action, each target spec and Combinator are compared with !=, which
                // compares references wherever the type defines no operator overload.
                if (specification.ID != this.ID)
                {
                    return false;
                }
                if (specification.Effect != this.Effect)
                {
                    return false;
                }
                if (specification.Action != this.Action)
                {
                    return false;
                }
                if (specification.TargetSpecs.Count != this.TargetSpecs.Count)
                {
                    return false;
                }
                // Targets are compared pairwise by index, so the same specs in a different order
                // count as unequal.
                for (int i = 0; i < TargetSpecs.Count; i++)
                {
                    if ((TargetSpecification)TargetSpecs[i] != (TargetSpecification)specification.TargetSpecs[i])
                    {
                        return false;
                    }
                }
                // TemporalSpecification is not an EventSpecification, so this call binds to
                // object.Equals(object, object). That handles nulls and then uses the temporal
                // spec's virtual Equals rather than !=.
                if (!Equals(specification.TemporalSpec, this.TemporalSpec))
                {
                    return false;
                }
                if (specification.Combinator != this.Combinator)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Hash code based on the event ID.
        /// </summary>
        /// <returns>The hash code of the event ID.</returns>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
