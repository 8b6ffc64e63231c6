/*
 * Declares a single parameterless Update method that implementers must provide.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
