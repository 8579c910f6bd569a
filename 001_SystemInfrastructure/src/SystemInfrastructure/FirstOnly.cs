/*
 * Three firing modes; the default value 0 is FIRE_ON_FIRST_OCCURENCE_ONLY.
 */
namespace SystemInfrastructure {
	public enum FirstOnly {
		FIRE_ON_FIRST_OCCURENCE_ONLY,
		FIRE_ON_EACH_OCCURENCE,
		FIRE_ON_START_OF_EACH_OCCURENCE
	}
}
