/*
 * Holds an animal's serializable state: identity, data copied from its variation, the nested
 * Properties values and per-day flags. ResetDayValues clears the daily flags.
 * GetOverallAnimalCondition folds the Properties values into one normalized score.
 */
using UnityEngine;

[System.Serializable]
public class AnimalProperties
{
    public int id;
    public int prefabId;
    public bool isSmallAnimal; // foal, fawn
    public bool isNewGuest;
    
    // copied from variation
    public bool gender;
    public int age;
    public string nameLocaId;
    public AnimalIllness illness;
    public float walkSpeed;
    public float runSpeed;

    // items
    public Properties properties;
    
    // states
    public bool checkedToday;
    public bool gotSpecialFoodToday;
    public bool hasPlayedToday;
    public bool gotBrushedToday;

    public AnimalProperties()
    {
        
    }
    
    public void ResetDayValues()
    {
        checkedToday = false;
        gotSpecialFoodToday = false;
        hasPlayedToday = false;
        // Health at or above healthChecked is set to healthHealed at the day reset; lower health
        // is kept.
        if (properties.health >= Properties.healthChecked)
        {
            properties.health = Properties.healthHealed;
        }
    }

    /// <summary>
    /// Weight scores maxValue at exactly half and 0 at either extreme; with maxValue 100, weight 30
    /// scores 100 - 2*20 = 60. Health is weighted countHealthNTimes, small animals skip furcare,
    /// and the average is divided by maxValue, giving 0..1 when every value lies in 0..maxValue.
    /// </summary>
    public float GetOverallAnimalCondition()
    {
        float state = 0;
        float halfMax = Properties.maxValue/2f;
        state += Properties.maxValue - 2 * Mathf.Abs(properties.weight - halfMax);
        if (!isSmallAnimal)
        {
            state += properties.furcare;
        }
        state += properties.activity;
        state += properties.attitude;
        state += properties.health * Properties.countHealthNTimes;

        int count = isSmallAnimal ? 3 : 4;
        count += Properties.countHealthNTimes;

        state /= count;
        state /= Properties.maxValue;

        return state;
    }
}
