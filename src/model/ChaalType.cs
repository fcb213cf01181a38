/*
 * Numeric codes for the kind of turn a player takes: blind, seen, show and side show.
 */
namespace model
{
	public enum ChaalType
	{
		BLIND = 0,
		SEEN = 1,
		SHOW = 2,
		SIDE_SHOW = 3
	}
}
