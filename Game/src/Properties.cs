/*
 * Holds an animal's type and its five stats on a 0..maxValue scale, together with shared static
 * thresholds such as maxValue and healthChecked. Apply adds another Properties object as a set of
 * changes and clamps each stat to the allowed range.
 */
using UnityEngine;

[System.Serializable]
public class Properties {

    /// <summary>
    /// These statics are shared by every instance, and changing one affects all clamping and health
    /// checks.
    /// </summary>
    public static int maxValue = 10;
    public static int healthIll;
    public static int healthChecked = 5;
    public static int healthHealed = 10;
    public static int countHealthNTimes = 3;

    public AnimalType animalType;
    public int weight;
    public int furcare;
    public int activity;        // running
    public int attitude;        // reaction / emotional stable
    public int health;

    /// <summary>
    /// Each stat is added and then clamped to 0..maxValue: health 8 plus 4 gives 10, and weight 2
    /// plus -5 gives 0; animalType is never changed here.
    /// </summary>
    public void Apply(Properties _properties) {
        weight += _properties.weight;
        furcare += _properties.furcare;
        activity += _properties.activity;
        attitude += _properties.attitude;
        health += _properties.health;
        weight = Utils.Limit(0, weight, maxValue);
        furcare = Utils.Limit(0, furcare, maxValue);
        activity = Utils.Limit(0, activity, maxValue);
        attitude = Utils.Limit(0, attitude, maxValue);
        health = Utils.Limit(0, health, maxValue);
    }

    public override string ToString () {
        return "[weight=" + weight + " furcare=" + furcare + " activity=" + activity + " attitude=" + attitude + " health=" + health + "]";
    }
}
