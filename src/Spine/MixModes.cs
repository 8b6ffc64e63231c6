/*
 * Declares two enums: a mix direction (in or out) and a mix pose.
 */
namespace Spine {
	public enum MixDirection {
		In,
		Out
	}

	public enum MixPose {
		Setup,
		Current,
		CurrentLayered
	}
}
