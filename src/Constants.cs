public class Constants
{
	// Hint slots 0 to 19, one per hint number.
	public const int HintsCount = 20;
}
