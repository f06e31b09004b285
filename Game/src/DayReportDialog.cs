/*
 * Shows the end-of-day briefing from the day cycle's report. Three ratings in 0..1 drive the
 * progress bars. The message joins a random greeting, a list of newly arrived animals and a grade
 * text picked from the average rating. Localized text ids are built by appending numbers, and Rnd
 * chooses among three variants.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayReportDialog : MonoBehaviour
{
    private DayReport report;
    public  UITextField message;
    private float ratingMatching;
    private float ratingCare;
    private float ratingInventory;
    public  UIProgressBar barMatching;
    public  UIProgressBar barCare;
    public  UIProgressBar barInventory;

    public void Start()
    {
        report = Game.GetDayCycle().report;
        CalculateRatings();

        barMatching.fill = ratingMatching;
        barCare.fill = ratingCare;
        barInventory.fill = ratingInventory;
        string text = LocaManager.GetString("BRIEFING_GREETING_" + Rnd(3));
        text += "\n" + GetNewAnimalsString();
        text += "\n" + GetOverallRatingString();

        message.SetText(text);
    }

    private void CalculateRatings()
    {
        // Clamping the total to at least 1 keeps the matching rating at 0 when no NPC outcome has
        // been counted yet; for example, 3 matched and 1 failed gives 0.75.
        int total = Mathf.Max(report.npcFailedAnimals + report.npcMatchedAnimals, 1);
        ratingMatching = report.npcMatchedAnimals / (float) total;
        ratingCare = report.totalAnimalResult;
        ratingInventory = report.freeInventorySlots / (float) report.totalInventorySlots;

        // A dirt item still held costs half the inventory rating, floored at 0: 6 free of 8 slots
        // gives 0.75, and minus 0.5 that becomes 0.25.
        if (!report.dirtBucketRemoved)
        {
            ratingInventory -= 0.5f;
            ratingInventory = Mathf.Max(ratingInventory, 0f);
        }
    }

    private string GetOverallRatingString()
    {
        // overall result in temperarily in range 0..1
        float overallResult = (ratingCare + ratingInventory + ratingMatching) / 3;

        // convert overall result to 1..5
        float scaled = (1f - overallResult) * 4f + 1f;

        // A best average of 1 maps to grade 1 and a worst of 0 to grade 5; for example, an average
        // of 0.5 scales to 3.0, so grade 3, then limited to 1..5.
        int index = Mathf.FloorToInt(scaled);
        index = Utils.Limit(1, index, 5);

        Debug.LogWarning("DAY RESULT: " + overallResult + "(0..1) result:" + index + "(5..1)");

        return LocaManager.GetString("BRIEFING_END_" + index);
    }

    private string GetNewAnimalsString()
    {
        string message = string.Empty;
        List<Animal> animals = Game.GetAnimalFactory().animals;

        var animalStrings = new List<string>();
        for (var i = 0; i < animals.Count; i++)
        {
            AnimalProperties props = animals[i].props;
            if (props.isNewGuest)
            {
                props.isNewGuest = false; // wasnt new anymore after this report
                animalStrings.Add(props.nameLocaId);
            }
        }

        string locaId = null;
        if (animalStrings.Count == 1)
        {
            locaId = "BRIEFING_NEW_ANIMALS_SINGULAR_";
        }
        else if (animalStrings.Count > 1)
        {
            locaId = "BRIEFING_NEW_ANIMALS_PLURAL_";
        }

        if (locaId != null)
        {
            // The picked variant text gets its %s replaced by the localized animal names joined
            // with commas.
            string text = LocaManager.GetString(locaId + Rnd(3));
            text = text.Replace("%s", GetCommaSeperatedString(animalStrings));
            message += "\n" + text;
        }
        else
        {
            message += LocaManager.GetString("BRIEFING_NO_NEW_ANIMALS");
        }

        return message;
    }

    private string GetCommaSeperatedString(List<string> list)
    {
        if (list == null || list.Count == 0)
        {
            return string.Empty;
        }

        string text = LocaManager.GetString(list[0]);
        for (var i = 1; i < list.Count; i++)
        {
            text += ", " + LocaManager.GetString(list[i]);
        }
        return text;
    }

    private int Rnd(int maxValue)
    {
        // Unity's integer Range excludes the upper bound, so Rnd(3) returns 1, 2 or 3.
        return Random.Range(1, maxValue + 1);
    }
}
