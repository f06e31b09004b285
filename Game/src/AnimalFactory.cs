/*
 * Spawns animals into boxes from numeric prefab ids. CreateAnimal maps an id through prefabIds and
 * prefabNames to a resource under "animalPrefabs/". It then takes the first free box of the
 * variation's type, clones the variation's basePrefab and copies the variation data onto it.
 * Finally it gives the animal a running id and registers it with both the box and the animals
 * list. CreateRandomAnimalByType draws a random eligible id, filtered by type permission, by
 * duplicates already in the list and by purchased bonus variations. Type permission combines three
 * arrays; allowedPremiumTypes reflects the shop only after UpdatePremiumAnimalTypes has rebuilt it
 * from the ItemStore's product amounts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class AnimalFactory : MonoBehaviour
{
    public AnimalBox[] boxes;
    
    // attention: the lists prefabNames and prefabIds must have the same length!
    public string[] prefabNames;
    public int[] prefabIds;
    /// <summary>
    /// CreateAnimal accepts ids in the range [0, numAnimalVariations), and GetRandomAnimalPrefabId
    /// loads every id in that range. Every such id must therefore be listed in prefabIds and be
    /// loadable.
    /// </summary>
    public int numAnimalVariations;
    public AnimalType[] animalTypes;
    public AnimalType[] allowedStandardTypes;
    public AnimalType[] allowedPremiumTypes;
    public AnimalType[] fullFreeTypes; // types which are free without having to download any product free (e.g. bear)
    /// <summary>
    /// This is the next id handed out; CreateAnimal post-increments it. For example, a value of 5
    /// gives the new animal id 5 and leaves 6.
    /// </summary>
    public int maxAnimalId;
    public bool allowClones = true;
    /// <summary>
    /// This list is kept in step with the boxes. The duplicate check in random selection and
    /// RemoveAnimal both search it.
    /// </summary>
    public List<Animal> animals = new List<Animal>();

    /// <summary>
    /// The boxes are emptied and the list is cleared together, so a later random pick no longer
    /// treats previously created prefab ids as taken.
    /// </summary>
    public void ClearBoxes()
    {
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].Clear();
        }
        animals.Clear();
    }

    public Animal CreateAnimal(int _prefabId)
    {
        if (_prefabId < 0 || _prefabId >= numAnimalVariations)
        {
            Debug.LogError("cannot create animal, prefab id is out of range (looks like the prefab was not found or is not allowed by payment)");
            return null;
        }
        // Only negative ids and ids that are too large are rejected above, so an id missing from
        // prefabIds returns null here and the next line then fails.
        AnimalVariation variation = GetPrefab(_prefabId);

        AnimalType type = variation.properties.animalType;
        // The box is looked up before the permission check. A missing box returns null, while a
        // disallowed type below only logs a warning and creation still goes ahead.
        AnimalBox box = GetNextFreeBox(type);
        if (box == null)
        {
            Debug.LogWarning("no free box for this animal left.. skipping! (" + type + ")");
            return null;
        }
        if (!IsTypeAllowed(type))
        {
            Debug.LogWarning("this animal type is not allowed: " + type);
        }

        // The clone is named "<prefabId>_<variation object name>", so prefab id 12 on an object
        // named X gives "12_X".
        Animal animal = (Animal)Instantiate(variation.basePrefab);
        animal.name = variation.prefabId + "_" + variation.name;
        
        ItemEnabler.EnableItemsIfPurchased(type);

        
        // copy variation
        variation.CopyToAnimal(animal);


        // set properties to default
        animal.props.id = maxAnimalId++;
        // New animals default to appearing in the day report; CreateRandomAnimalByType overrides
        // this flag afterwards.
        animal.props.isNewGuest = true;

        // Animal and box reference each other. RemoveAnimal relies on animal.GetBox() to clear the
        // right box.
        animal.SetBox(box);
        box.SetAnimal(animal);
        animals.Add(animal);

        Debug.Log("add animal: " + animal);

        return animal;
    }

    /// <summary>
    /// The position of the id in prefabIds indexes prefabNames, which is why both arrays need equal
    /// length. For example, ids {3,7} with names {"a","b"} and id 7 give index 1, which loads
    /// "animalPrefabs/b". The method returns null when the id is not listed or the resource does
    /// not load.
    /// </summary>
    public AnimalVariation GetPrefab(int _prefabId)
    {
        int index = -1;
        for (int i = 0; i < prefabIds.Length; i++)
        {
            if (_prefabId == prefabIds[i])
            {
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            Debug.LogError("prefab id not found in prefabsIds array: " + _prefabId);
            return null;
        }

        string variationName = "animalPrefabs/" + prefabNames[index];
        AnimalVariation prefab = (AnimalVariation)Resources.Load(variationName, typeof(AnimalVariation));
        if (prefab == null)
        {
            Debug.LogError("animal variation prefab is null for prefabId:" + _prefabId);
        }
        return prefab;
    }
    

    /// <summary>
    /// The method returns null when no eligible prefab exists or CreateAnimal finds no free box.
    /// _includeInDayReport replaces the isNewGuest default only on success.
    /// </summary>
    public Animal CreateRandomAnimalByType(AnimalType _type, bool _includeInDayReport)
    {
        int prefabId = GetRandomAnimalPrefabId(_type);
        Debug.Log("prefabId: " + prefabId + "  type: " + _type);
        if (prefabId == -1)
        {
            return null;
        }

        Animal animal = CreateAnimal(prefabId);

        if (animal != null)
        {
            animal.props.isNewGuest = _includeInDayReport;
        }

        return animal;
    }

    /// <summary>
    /// The order of the boxes array decides which matching free box gets filled first.
    /// </summary>
    private AnimalBox GetNextFreeBox(AnimalType _type)
    {
        for (int i = 0; i < boxes.Length; i++)
        {
            if (boxes[i].type == _type && boxes[i].IsFree())
            {
                return boxes[i];
            }
        }

        return null;
    }

    public void SetBoxCollidersEnabled(bool _enabled)
    {
        for (int i = 0; i < boxes.Length; i++)
        {
            if (boxes[i] != null)
            {
                boxes[i].SetCollidersEnabled(_enabled);
            }
        }
    }


    /// <summary>
    /// Each call loads all variations through Resources.Load. The IsTypeAllowed check depends only
    /// on _type, so it rejects either every candidate or none.
    /// </summary>
    private int GetRandomAnimalPrefabId(AnimalType _type)
    {
        // create list of animals of requested type
        List<int> animalPrefabs = new List<int>();
        for (int i = 0; i < numAnimalVariations; i++)
        {
            AnimalVariation variation = GetPrefab(i);
            if (variation.properties.animalType == _type)
            {
                if (!IsTypeAllowed(_type))
                {
                    Debug.Log("type is not allowed: " + _type);
                    continue;
                }
                else if (DoesAnimalExistInScene(variation.prefabId))
                {
                    Debug.Log("animal already exists, cannot use prefab with id: " + variation.prefabId);
                    continue;
                }
                else if (variation.isPurchasableBonusAnimal && !HasPurchasedVariation(variation.prefabId))
                {
                    Debug.Log("variation is not purchased: " + variation.prefabId);
                    continue;
                }

                animalPrefabs.Add(variation.prefabId);
            }
        }

        if (animalPrefabs.Count == 0)
        {
            Debug.LogError("no animal prefab found for type: " + _type);
            return -1;
        }

        // Random.Range with int arguments excludes the maximum, so the index always falls in [0,
        // Count).
        int randomIndex = UnityEngine.Random.Range(0, animalPrefabs.Count);
        return animalPrefabs[randomIndex];
    }

    /// <summary>
    /// This compares prefab ids, not animal ids, so a variation already in the list is never drawn
    /// again at random. Direct CreateAnimal calls skip this check.
    /// </summary>
    private bool DoesAnimalExistInScene(int _prefabId)
    {
        for (int i = 0; i < animals.Count; i++)
        {
            if (_prefabId == animals[i].props.prefabId)
            {
                return true;
            }
        }

        return false;
    }

    private bool HasPurchasedVariation(int _prefabId)
    {
        SaveData data = Game.GetSaveData();

        for (int i = 0; i < data.purchasedAnimalIds.Length; i++)
        {
            if (data.purchasedAnimalIds[i] == _prefabId)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// The return right after Remove stops the foreach before it advances over the modified list,
    /// which would otherwise throw. An unknown id changes nothing.
    /// </summary>
    public void RemoveAnimal(int animalId)
    {
        Debug.Log("removing animal: " + animalId);
        foreach (Animal animal in animals)
        {
            if (animalId == animal.props.id)
            {
                animals.Remove(animal);
                animal.GetBox().Clear();
                return;
            }
        }
    }

    /// <summary>
    /// A type is allowed if it appears in allowedStandardTypes, fullFreeTypes or
    /// allowedPremiumTypes, checked in that order.
    /// </summary>
    public bool IsTypeAllowed(AnimalType _type)
    {
        for (int i = 0; i < allowedStandardTypes.Length; i++)
        {
            if (_type == allowedStandardTypes[i])
            {
                return true;
            }
        }
        for (int i = 0; i < fullFreeTypes.Length; i++)
        {
            if (_type == fullFreeTypes[i])
            {
                return true;
            }
        }

        return HasPurchasedPremiumType(_type);

    }

    public bool HasPurchasedPremiumType(AnimalType _type)
    {
        for (int i = 0; i < allowedPremiumTypes.Length; i++)
        {
            if (allowedPremiumTypes[i] == _type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Premium means listed in animalTypes but in neither allowedStandardTypes nor fullFreeTypes,
    /// regardless of purchase. For example, a type in both animalTypes and fullFreeTypes gives
    /// false.
    /// </summary>
    public bool IsPremiumType(AnimalType _type)
    {
        bool foundInList = false;
        foreach (AnimalType listedType in animalTypes)
        {
            if (_type == listedType)
            {
                foundInList = true;
            }
        }
        if (!foundInList)
        {
            return false;
        }

        // premium types are all types given in animalTypes exept the ones given in allowedStandardTypes
        for (int i = 0; i < allowedStandardTypes.Length; i++)
        {
            if (_type == allowedStandardTypes[i])
            {
                return false;
            }
        }
        for (int i = 0; i < fullFreeTypes.Length; i++)
        {
            if (_type == fullFreeTypes[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The three arrays are concatenated as they are, so a type listed in more than one array
    /// appears more than once.
    /// </summary>
    public List<AnimalType> GetAllowedAnimalTypes()
    {
        // fill
        List<AnimalType> types = new List<AnimalType>();
        for (int i = 0; i < allowedStandardTypes.Length; i++)
        {
            types.Add(allowedStandardTypes[i]);
        }
        for (int i = 0; i < fullFreeTypes.Length; i++)
        {
            types.Add(fullFreeTypes[i]);
        }
        for (int i = 0; i < allowedPremiumTypes.Length; i++)
        {
            types.Add(allowedPremiumTypes[i]);
        }

        return types;
    }

    /// <summary>
    /// Int32.Parse throws a FormatException on non-numeric text, so the field must hold a plain
    /// integer prefab id.
    /// </summary>
    public void OnCheatAnimal(EventInfo _info)
    {
        UITextField field = _info.caller.GetComponentInChildren<UITextField>();

        int prefabId = Int32.Parse(field.text);
        CreateAnimal(prefabId);
    }

    public void OnCheatItems(EventInfo _info)
    {
        List<Item> items = Inventory.GetItems();
        for (int i = 0; i < items.Count; i++)
        {
            ItemEnabler.EnableItemInSavegame(items[i]);
        }
        Game.Save(); // we have to save here, because the items are enabled when the savegame is loaded. see ItemEnabler
        ItemEnabler.ActivateItemsFromSavegame();
    }

    /// <summary>
    /// Every entry of animalTypes is tested, standard ones included. A type with no matching store
    /// product is left out of the rebuilt array.
    /// </summary>
    public void UpdatePremiumAnimalTypes()
    {
        List<AnimalType> types = new List<AnimalType>();
        for (int i = 0; i < animalTypes.Length; i++)
        {
            bool allow = IsProductAvailable(animalTypes[i]);
            Debug.Log("product available by shop (" + animalTypes[i] + "): " + allow);
            if (allow)
            {
                types.Add(animalTypes[i]);
            }
        }
        allowedPremiumTypes = types.ToArray();
    }

    private bool IsProductAvailable(AnimalType type)
    {
        // The store is searched in the scene once per type tested, and without a store no type
        // counts as available.
        ItemStore store = (ItemStore)FindObjectOfType(typeof(ItemStore));
        if (null == store)
        {
            Debug.LogError("no store, cannot use any premium animals");
            return false;
        }

        IList<StoreItemComponent> products = store.GetAvailableProductsWithoutValidation();

        // The first product whose AnimalTypeConnection matches decides the result: true only if
        // its amount is above zero. Products without the component are logged and skipped.
        for (int i = 0; i < products.Count; i++)
        {
            AnimalTypeConnection connection = products[i].GetComponent<AnimalTypeConnection>();
            if (connection != null)
            {
                AnimalType connType = connection.animalType;
                if (connType == type)
                {
                    int amount = store.GetProductAmount(products[i].ProductId);
                    Debug.Log("amount of animaltype " + type + ": " + amount);
                    return amount > 0;
                }
            }
            else
            {
                Debug.LogError("typeConnection is null");
            }
        }

        Debug.Log("animaltype not found, cannot use this premium animal: " + type + " (or animal is not premium)");
        return false;
    }
}
