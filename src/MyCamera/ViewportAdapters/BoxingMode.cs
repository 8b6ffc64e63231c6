/*
 * Lists the ways a viewport can be boxed: none, letterbox or pillarbox.
 */
using Microsoft.Xna.Framework;

namespace MyCamera.ViewportAdapters
{
	public enum BoxingMode
	{
		None,
		Letterbox,
		Pillarbox
	}
}
