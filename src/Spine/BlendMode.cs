/*
 * Lists the available blending modes: normal, additive, multiply and screen.
 */
namespace Spine {
	public enum BlendMode {
		Normal,
		Additive,
		Multiply,
		Screen
	}
}
