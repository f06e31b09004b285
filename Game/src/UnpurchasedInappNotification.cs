/*
 * Builds the notification text for the first premium animal type in the factory's list that has
 * not been bought, after refreshing the premium types. It returns null when every premium type is
 * owned.
 */
using UnityEngine;

/// <summary>
///     a notification that an unpurchased premium animal is available
/// </summary>
public class UnpurchasedInappNotification : NotificationInfo
{
    public string locaId;

    public override string GetLocalizedMessage()
    {
        AnimalFactory factory = Game.GetAnimalFactory();
        factory.UpdatePremiumAnimalTypes();

        for (var i = 0; i < factory.animalTypes.Length; i++)
        {
            AnimalType type = factory.animalTypes[i];
            Debug.Log("checking inapp type:" + type);
            if (factory.IsPremiumType(type) && !factory.HasPurchasedPremiumType(type))
            {
                Debug.Log("notification required for unpuchased premium type: " + type);
                string text = LocaManager.GetString(locaId);
                // The animal name id is STOREITEM_ plus the type name in upper case, and its text
                // fills the %s slot of the message.
                string locaAnimalName = "STOREITEM_" + type.ToString().ToUpper();
                text = text.Replace("%s", LocaManager.GetString(locaAnimalName));
                Debug.Log("unpurchased animal text: " + text);
                return text;
            }
        }
        return null;
    }
}
