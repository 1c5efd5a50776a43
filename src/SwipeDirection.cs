/// <summary>
/// The four directions that a swipe can be classified as.
/// </summary>
public enum SwipeDirection
{
	Up,
	Down,
	Right,
	Left
};
