/*
 * Five Aoi overlap grades, valued from 0 for NONE up to 4 for ENTIRELY.
 */
namespace SystemInfrastructure {
	public enum AoiOverlap {
		NONE,
		SOMEWHAT,
		HALF,
		MOSTLY,
		ENTIRELY
	}
}
