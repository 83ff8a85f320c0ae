/*
 * The builds of the game; Constants.BUILD_IT_VERSION holds one of these as an int.
 */
public enum BUILD_IT_VERSION
{
	BIT_FREE = 1,
	BIT_NORMAL = 2,
	BIT_PREMIUM = 3
}
