/// <summary>
/// Sprites taking part in stepped animation, linked through prev and next.
/// </summary>
public interface ISpriteAnimatable {
	/// <summary>
	/// This member function "returns" true when the animation is complete.
	/// </summary>
	bool StepAnim( float time );
	ISpriteAnimatable prev { get; set; }
	ISpriteAnimatable next { get; set; }
}
