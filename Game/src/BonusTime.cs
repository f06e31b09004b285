using System;
using UnityEngine;

/// <summary>
///     define a certain (pay per use) animal type to be playble longer than usual
/// </summary>
[Serializable]
public class BonusTime
{
    public AnimalType animalType;
    /// <summary>
    /// Extra seconds added to the day length for this animal type.
    /// </summary>
    public float additionalDayLengthSeconds = 120f;
}
