/*
 * Names the three reels by index: REEL1 is 0, REEL2 1, REEL3 2.
 */
using UnityEngine;

public enum enNostrumGems_ReelProbability
{
	KEY_REEL1 = 0,
	KEY_REEL2,
	KEY_REEL3
}
