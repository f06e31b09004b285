using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A drop target inside an enclosure. It registers itself with the AnimalBox two levels up and
/// counts items used on it in fill.
/// </summary>
public class AnimalTarget : TargetObject
{
    public int id; // the ids are unique in an animal box
    public AnimalTargetType type = AnimalTargetType.Pose;
    public bool runInsteadOfWalk;
    public bool receiveDropFromBox;
    AnimalBox box;
    Animation anim;
    public int fill; // how often this target was used by droping the matching item. e.g. if the target is feeding bowl, this value counts how many food items were used....
    public GameObject animObject; // the object with the animation component attached. can be the parent gameObject. if null, no animation is played when filling this target
    public AnimationClip[] anims; // all anims, which can be played when filling this target. index is fill! this is all parts of one animation...
    public BoxCollider outdoorRange; // position is randomly moved to a position within this range. only works with Pose targets. doesn't work with overview
    public Vector3 startPos;
    
    public void Awake()
    {
        // some targets (like TgtPlay) are placed in the outer box - this is still not connected to any box
        // we do search for box only here to prevent errors with AnimalBox.Awake() - a target is not allowed to access a box in Awake()...

        startPos = transform.position;

        bool foundBox = false;
        if (transform.parent != null && transform.parent.parent != null)
        {
            box = (AnimalBox)transform.parent.parent.gameObject.GetComponent(typeof(AnimalBox));
            if (box != null)
            {
                // Registration happens in this Awake, so the box's target list is complete only
                // after all targets have woken.
                box.AddTarget(this);
                foundBox = true;
            }
        }

        if (!foundBox && type != AnimalTargetType.Play)
        {
            Debug.LogError("something is wrong with the box hierarchy, that target could not find its box: " + this);
        }

        // find animation
        if (animObject != null)
        {
            if (animObject.animation != null)
            {
                anim = animObject.animation;
            }
            else
            {
                anim = (Animation)animObject.AddComponent(typeof(Animation));
            }

            for (int i = 0; i < anims.Length; i++)
            {
                // Clips are registered as "ani0", "ani1", ... in array order; GetAnimName relies
                // on these names.
                anim.AddClip(anims[i], "ani"+i);
            }
        }

        // hide cube primitive
        MeshFilter mf = (MeshFilter)GetComponent(typeof(MeshFilter));
        // A target built from a cube primitive is hidden at runtime, but its collider still
        // receives drops.
        if (mf != null && mf.mesh.name == "Cube Instance")
        {
            MeshRenderer mr = (MeshRenderer)GetComponent(typeof(MeshRenderer));
            mr.enabled = false;
        }
    }

    public bool IsInside()
    {
        return  type == AnimalTargetType.Pose ||
                type == AnimalTargetType.Food ||
                type == AnimalTargetType.Sleep ||
                type == AnimalTargetType.Drink ||
                type == AnimalTargetType.Clean ||
                type == AnimalTargetType.SpecialFood ||
                type == AnimalTargetType.StrokeBrush ||
                type == AnimalTargetType.Touched;
    }

    public bool IsOutside()
    {
        return  type == AnimalTargetType.Outdoor ||
                type == AnimalTargetType.Play;
    }

    public bool IsDoor()
    {
        return type == AnimalTargetType.Door;
    }

    public void OnItemDroppedOnBox(Item _item)
    {
        print("dropped item on box:" + box + " item:" + _item);
        // Put back in the inventory state first, so a refused drop does not leave the item lying
        // on the ground.
        _item.SetItemState(ItemState.InventoryItem);

        if (box.IsFree())
        {
            print("dropping item on a target in an empty box, skipping");
            SoundPlayer.Instance.Play(SoundPlayer.ESound.Decline);
            return;

        }

        bool isAllowed = IsItemAllowed(_item);
        if (isAllowed)
        {
            HandleItem(_item);
        }
        else
        {
            print("drop is not allowed on this animal target");
            SoundPlayer.Instance.Play(SoundPlayer.ESound.Decline);
        }
    }

    private bool IsItemTypeAllowed(Item _item)
    {
        AnimalType itemType = _item.template.properties.animalType;
        AnimalType animalType = box.GetAnimal().props.properties.animalType;

        return (itemType == AnimalType.All || itemType == animalType);
    }

    private bool IsItemAllowed(Item _item)
    {
        if (box.GetAnimal() == null || !IsItemTypeAllowed(_item))
        {
            print("this item is not for the animal type of this box, or the box is empty");
            return false;
        }

        AnimalTargetType itemType = _item.template.targetType;

        if (itemType != type)
        {
            print("targettypes did not match: item:" + _item.template.targetType + " - target:" + type);
            return false;
        }

        // Cleaning puts the dirt bucket into the inventory, so refuse it when there is no room.
        if (itemType == AnimalTargetType.Clean && !CanAddDirtBucket(_item))
        {
            Debug.LogWarning("looks like the inventory is full, so we cannot clean");
            Game.GetMenuController().Notify(LocaManager.GetString("CANNOT_CLEAN_WITH_FULL_INVENTORY"));
            return false;
        }

        if (!receiveDropFromBox)
        {
            print("this target does not allow receiving the drop event from the box (ground of the box)");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Food bowls take 3 items and every other target takes 1, e.g. a bowl at fill 3 declines the
    /// next drop.
    /// </summary>
    private void HandleItem(Item _item)
    {
        // a target can handle several amounts of items (only feeding bowls so far)
        int maxFill = 1;
        if (type == AnimalTargetType.Food)
        {
            maxFill = 3;
        }

        if (fill + 1 > maxFill)
        {
            print("cannot drop item - maximum reached (" + fill + ")");
            SoundPlayer.Instance.Play(SoundPlayer.ESound.Decline);

            return;
        }

        box.GetAnimal().UseItem(_item);

        // the empty bucket cannot be used for something. we need to reset its state to inventory item
        // otherwise the item would stay on the ground...
        if (_item.template.targetType == AnimalTargetType.Clean)
        {
            GetDirtBucket().SetItemState(ItemState.InventoryItem);
        }

        // now play sounds
        Vector3 itemSoundPos = transform.position;



        bool fawnNFoal = (box.type == AnimalType.Fawn || box.type == AnimalType.Foal);
        switch (type)
        {
            case AnimalTargetType.Clean:
                SoundPlayer.ESound cleanSound;
                cleanSound = fawnNFoal ? SoundPlayer.ESound.ItemCleanSmall : SoundPlayer.ESound.ItemClean;
                SoundPlayer.Instance.Play(cleanSound, itemSoundPos);
                break;

            case AnimalTargetType.Food:
                SoundPlayer.ESound eatSound;
                eatSound = fawnNFoal ? SoundPlayer.ESound.ItemEatSmall : SoundPlayer.ESound.ItemEat;
                SoundPlayer.Instance.Play(eatSound, itemSoundPos);
                break;

            case AnimalTargetType.Drink:
                SoundPlayer.ESound drinkSound;
                drinkSound = fawnNFoal ? SoundPlayer.ESound.ItemDrinkSmall : SoundPlayer.ESound.ItemDrink;
                SoundPlayer.Instance.Play(drinkSound, itemSoundPos);
                break;
        }

        fill++;
        PlayFillAni();
    }

    public void PlayFillAni()
    {
        if (anim != null)
        {
            string animName = GetAnimName();

            // At fill 0 the first clip is sampled at its start and stopped, showing the empty pose
            // without playing.
            if (fill <= 0)
            {
                anim.Play(animName);
                anim.Sample();
                anim.Stop();
                return;
            }
            anim.Play(animName);
        }
    }

    private string GetAnimName()
    {
        if (fill <= 0)
        {
            return "ani0";
        }
        else
        {
            // Fill 1 plays ani0 and fill 3 plays ani2, so anims needs at least as many clips as
            // the highest fill.
            return "ani" + (fill - 1);
        }

    }

    public void SkipAni()
    {
        if (anim != null)
        {
            string animName = GetAnimName();
            // Jumps to the clip's end so the filled state shows with no animation.
            anim[animName].time = anim[animName].length;
            anim.Sample();
        }
    }

    public void Reset()
    {
        // only clean spot has other fill as fill=0.
        if (type == AnimalTargetType.Clean && box.IsFree())
        {
            // An empty box starts with its clean spot marked as used, so it cannot be cleaned.
            fill = 1;
        }
        else
        {
            fill = 0;
        }

        if (anim != null)
        {
            // reset anim
            string playAnim = "ani" + fill;
            anim.Play(playAnim);
            anim.Sample();
            anim.Stop();
        }
        

        // reset position
        transform.position = startPos;
    }
    
    public void MoveInBox()
    {
        if(outdoorRange == null)
        {
            return;
        }

        float x = outdoorRange.size.x/2;
        float z = outdoorRange.size.z/2;

        Vector3 position = transform.position;
        // Random position in the collider's x/z extent around its transform; collider center and
        // rotation are ignored.
        position.x = UnityEngine.Random.Range(-x, x) + outdoorRange.transform.position.x;
        position.z = UnityEngine.Random.Range(-z, z) + outdoorRange.transform.position.z;
        transform.position = position;
    }

    private bool CanAddDirtBucket(Item _item)
    {
        ItemState state = _item.GetItemState();

        // Checks fullness as if the dropped item were already back in the inventory, then restores
        // its state.
        _item.SetItemState(ItemState.InventoryItem);
        bool inventoryFull = Inventory.IsFull();
        _item.SetItemState(state);

        if (!inventoryFull)
        {
            print("free space in inventory for new dirt bucket");
            return true;
        }
        
        Item bucket = GetDirtBucket();
        if (bucket.GetItemState() == ItemState.InventoryItem)
        {
            print("dirt bucket already in inventory");
            return true;
        }
        
        print("cannot add dirt bucket");
        return false;
    }

    private Item GetDirtBucket()
    {
        List<Item> items = Inventory.GetItems();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].template.targetType == AnimalTargetType.Dirt)
            {
                return items[i];
            }
        }
        Debug.LogError("there is no dirt bucket, which should never happen");
        return null;
    }
}
