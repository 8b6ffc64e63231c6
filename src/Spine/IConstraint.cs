namespace Spine {
	/// <summary>
	/// The interface for skeleton constraints.
	/// </summary>
	public interface IConstraint : IUpdatable {
		/// <summary>
		/// Sort key that decides when this constraint updates relative to the others.
		/// </summary>
		int Order { get; }
	}
}
