/*
 * Names twenty Aoi event kinds. They take the values 0 to 19 in declaration order, so inserting a
 * member shifts the value of every member after it.
 */
namespace SystemInfrastructure {
	public enum AoiEventType {
		APPEAR,
		DISAPPEAR,
		ENTER,
		EXIT,
		ENTER_OR_EXIT,
		LOITER,
		LOITER_WITH_MAX,
		INSIDE,
		IS_INSERTED,
		IS_REMOVED,
		IS_STATIONARY,
		FALL,
		GET_UP,
		TAKE_MULTIPLE,
		FASTER_THAN_AVERAGE,
		SLOWER_THAN_AVERAGE,
		WIDER_THAN_AVERAGE,
		NARROWER_THAN_AVERAGE,
		TALLER_THAN_AVERAGE,
		LESS_TALL_THAN_AVERAGE
	}
}
