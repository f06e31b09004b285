/*
 * Holds the outdoor boxes registered through AddBox and starts the outdoor play minigame when an
 * item is dropped on the area. The drop must land nearest to an animal of the item's type, and the
 * item must be a play item. Otherwise the item goes back to the inventory with a sad sound and a
 * logged reason.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     contains outdoor boxes which are holding animals that are ready for outdoor play
/// </summary>
public class OutdoorArea : MonoBehaviour
{
    private readonly List<AnimalBox> boxes = new List<AnimalBox>();

    public void AddBox(AnimalBox _box)
    {
        boxes.Add(_box);
    }

    public void OnItemDropped(Item _item)
    {
        Debug.Log("dropped item on animal dropzone");
        Animal animal = FindClosestAnimal(_item.GetWorldSpacePos());
        if (animal == null)
        {
            OnCannotStartGame(_item, "cannot start minigame (no animal found)");
        }
        else if (_item.template.properties.animalType != animal.props.properties.animalType)
        {
            OnCannotStartGame(_item, "this animal type cannot be used here");
        }
        else if (_item.template.targetType != AnimalTargetType.Play)
        {
            OnCannotStartGame(_item, "this is not a play item");
        }
        else
        {
            MinigameManager.StartGame(MinigameType.PlayOutdoor, animal, _item, this);
        }
    }

    private void OnCannotStartGame(Item _item, string _reason)
    {
        _item.SetItemState(ItemState.InventoryItem);
        SoundPlayer.Instance.Play(SoundPlayer.ESound.AnimalTooSad);
        Debug.LogWarning(_reason);
    }

    public Animal FindClosestAnimal(Vector3 _pos)
    {
        Animal closestAnimal = null;
        // Starting at 99999 means an animal farther away than that is never chosen.
        var distance = 99999f;

        foreach (AnimalBox box in boxes)
        {
            Animal animal = box.GetAnimal();
            if (animal == null)
            {
                continue;
            }

            var target = (AnimalTarget) animal.GetFollower().target;
            // Animals with no target count; those with a target are only considered while it is of
            // type Outdoor or Play.
            if (target != null)
            {
                if (target.type != AnimalTargetType.Outdoor && target.type != AnimalTargetType.Play)
                {
                    continue;
                }
            }

            // The nearest animal wins; on equal distance the earlier box keeps it, because the
            // test is strict.
            float dist = Vector3.Distance(_pos, animal.transform.position);
            if (dist < distance)
            {
                distance = dist;
                closestAnimal = animal;
            }
        }
        return closestAnimal;
    }
}
