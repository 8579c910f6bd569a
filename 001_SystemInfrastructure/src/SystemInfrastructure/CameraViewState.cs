/*
 * Six camera view states; an unassigned value defaults to BadSignal, which is 0.
 */
namespace SystemInfrastructure {
	public enum CameraViewState {
		BadSignal,
		KnownView,
		UnknownView,
		Searching,
		Following,
		Disconnected
	}
}
