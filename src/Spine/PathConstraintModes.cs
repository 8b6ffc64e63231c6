/*
 * Declares the position, rotate and spacing modes used by path constraints.
 */
namespace Spine {
	public enum PositionMode {
		Fixed,
		Percent
	}

	public enum RotateMode {
		Tangent,
		Chain,
		ChainScale
	}

	public enum SpacingMode {
		Length,
		Fixed,
		Percent
	}
}
