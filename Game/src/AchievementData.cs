using UnityEngine;

[System.Serializable]
public class AchievementData
{
	// when a animal is perfectly cleaned/cared, it counts up to this
	// if a animal is perfectly clean/cared, this should be counted up. 
	// other animals might caused day reset but this perfect one should prevail
	public int perfectlyCleanedDays = 0;
	public int perfectlyCaredDays = 0;
	
	/// <summary>
	/// Static, so it is shared and is not stored with each save.
	/// </summary>
	public static float perfectAnimalResult = 0.99f;
	
	public int numHealedAnimals = 0;
	
	// total cleaning distance
	// should be actually total meter
	public float totalStrokeDistance = 0;
	
	// matching the npcs without any mistake in a row
	public int npcMatchingStreak = 0;
	
	// the highest number where the npc matching was in a row. so we can know when the player matched 10+ npcs in a row (not only 9)
	public int bestNpcMatchingStreak = 0;

	/// <summary>
	/// Static and not saved; presumably used elsewhere as an age limit for a child NPC.
	/// </summary>
	public static int childAge = 10;
	public int numSuccessfulChildMatchings = 0;
	
	public int numPlayedBallGame = 0;
	
	// number of fetched water
	public int numFetchedWater = 0;
	
	public int numPutWasteToBin = 0;
	
	public int numClickedProf = 0;
	
	/// <summary>
	/// Empty by default so a new save starts with no completed achievements and never null.
	/// </summary>
	public int[] completedAchievements = new int[]{};
}
