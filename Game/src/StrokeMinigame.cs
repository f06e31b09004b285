/*
 * Runs the stroking game on one animal, either with a brush item or by hand. Setup moves the
 * animal to its stroke target, points the camera at this object and turns off zooming. Focus is
 * requested right away without an item, and otherwise when a drag begins. Once OnGetFocus has
 * activated the game, drags over the animal add their screen-normalized length to strokeDistance.
 * At maxStroke the item or hand-stroke properties are applied and MinigameManager.StopGame
 * destroys the object. Every frame, a ring buffer of recent drag lengths sets the animal's
 * animation speed, and OnDestroy restores zoom, inventory, camera and pose.
 */
using System;
using LitJson;
using UnityEngine;

public class StrokeMinigame : MonoBehaviour, IFocusHandler
{
    public UnityEngine.ParticleSystem strokeEffect;
    public UIElement brushImage;
    public UIProgressBar progressBar;

    public GameObject progressBarBgBrush;
    public GameObject progressBarBgStroke;
    public Properties nonItemStrokeProperties;

    private Animal animal;
    private Item item;
    /// <summary>
    /// Set in Setup from whether an item was passed; it decides the brush image, the progress
    /// background and which reward is applied.
    /// </summary>
    private bool strokeWithItem = false;
    private bool hasFocus = false;
    /// <summary>
    /// Set only by OnGetFocus and cleared in OnDestroy; until it is set, drags neither move the
    /// effect nor add distance.
    /// </summary>
    private bool gameActive = false;
    /// <summary>
    /// Next slot to write in the fingerDeltas ring buffer.
    /// </summary>
    private int lastFingerIndex = 0;
    /// <summary>
    /// Marks that a drag moved during the current frame, so UpdateFingerSpeedTracking skips pushing
    /// a zero.
    /// </summary>
    private Boolean fingerMoved = false;
    private float strokeDistance = 0.0f;

    /// <summary>
    /// Animation speed is average delta × sensitivity + minAnimSpeed; for example, an average of
    /// 0.01 gives 0.01 × 20 + 0.3 = 0.5.
    /// </summary>
    private float sensitivity = 20.0f;
    private float minAnimSpeed = 0.3f;
    /// <summary>
    /// Total normalized drag length that completes the game and fills the progress bar.
    /// </summary>
    private float maxStroke = 4.0f;
    /// <summary>
    /// Holds the last 20 drag lengths, with zeros pushed on frames without movement.
    /// </summary>
    private float[] fingerDeltas = new float[20];
    private bool heartsSoundPlayed;

    private Camera strokeCamera;

    public void Setup(Animal _animal, Item _item)
    {
        this.animal = _animal;
        this.item = _item;
        // Clears the animal's queued animations before it is sent to the stroke target.
        SkipAni();

        AnimalBox box = animal.GetBox();
        AnimalTarget target = box.GetTargetByType(AnimalTargetType.StrokeBrush);
        animal.GetFollower().target = target;

        // parent particle to animal
        strokeEffect.transform.parent = animal.transform;

        // without an item, request the focus right away
        strokeWithItem = (_item != null);
        if (!strokeWithItem)
        {
            print("stroking game without item");
            FocusManager.RequestFocus(this, FocusPriority.Normal);
        }

        // slide to stroke camera position
        CameraTarget cameraTarget = GetComponent<CameraTarget>();
        // The camera slides to the box's stroke camera through the CameraTarget on this object.
        cameraTarget.targetCamera = box.strokeCamera;
        CameraControl.GetInstance().SetTarget(this.gameObject);

        // show the matching progress bar background and disable zoom
        Utils.SetActiveRecursively(progressBarBgBrush, strokeWithItem);
        Utils.SetActiveRecursively(progressBarBgStroke, !strokeWithItem);
        // Both zoom behaviours stay off until OnDestroy turns them on again.
        ClickBehaviorZoomTo.isEnabled = false;
        SwipeBehaviorZoomTo.isEnabled = false;

        animal.SetColliderEnabled(true);
    }

    public void Awake()
    {
        // The particle object stays active with emission off, so drags only have to toggle
        // emission.
        strokeEffect.gameObject.SetActive(true);
        strokeEffect.enableEmission = false;
        brushImage.gameObject.SetActive(false);
    }

    public void Update()
    {
        // calculate anim speed
        UpdateFingerSpeedTracking();
        // The inventory is disabled on every frame the game runs and re-enabled in OnDestroy.
        Inventory.SetActive(false);
    }

    public void OnEnable()
    {
        // register touch event
        FingerGestures.OnFingerDragBegin += this.OnDragBegin;
        FingerGestures.OnFingerDragMove += this.OnDragMove;
        FingerGestures.OnFingerDragEnd += this.OnDragEnd;
    }

    public void OnDisable()
    {
        // Unsubscribing mirrors OnEnable, so the static gesture events stop calling this component
        // once it is disabled or destroyed.
        FingerGestures.OnFingerDragBegin -= OnDragBegin;
        FingerGestures.OnFingerDragMove -= OnDragMove;
        FingerGestures.OnFingerDragEnd -= OnDragEnd;
    }

    public void OnDragBegin(int _fingerIndex, Vector2 _fingerPos, Vector2 _startPos)
    {
        Debug.Log("requesting stroke focus");
        // With an item, focus is requested again on every drag because OnDragEnd releases it.
        FocusManager.RequestFocus(this, FocusPriority.Normal);
    }

    public void OnGetFocus()
    {
        Debug.Log("got stroke focus");
        gameActive = true;
        hasFocus = true;
    }

    public void OnDragMove(int _fingerIndex, Vector2 _fingerPos, Vector2 _delta)
    {
        if (gameActive)
        {
            // The brush image shows only while the game is active and an item is used.
            brushImage.gameObject.SetActive(strokeWithItem);
            if (strokeWithItem)
            {
                UpdateBrushImagePosition(_fingerPos);
            }
        }
        // Drags off the animal stop the particles and add no distance.
        if (!IsFingerOverDog(_fingerPos))
        {
            print("stroke outside of dog");
            strokeEffect.enableEmission = false;
            return;
        }

        if (gameActive)
        {
            RaycastHit hitInfo = ClickRayCast.GetHitInfo();
            strokeEffect.transform.position = hitInfo.point;
            strokeEffect.enableEmission = true;
            
            // Dividing by the screen size keeps distance independent of resolution; for example, a
            // 100-pixel horizontal move on a 1000-pixel-wide screen adds 0.1, so 40 such moves
            // reach maxStroke 4.
            _delta.x /= Screen.width;
            _delta.y /= Screen.height;
            float len = _delta.magnitude;
            AddFingerDelta(len);
            strokeDistance += len;
            fingerMoved = true;
            // The bar fill is the fraction of maxStroke covered so far.
            progressBar.fill = strokeDistance / maxStroke;
        }

        // play the hearts sound after strokeDistance 0.3f for the first time
        if (!heartsSoundPlayed && strokeDistance >= 0.3f)
        {
            heartsSoundPlayed = true;

            SoundPlayer.Instance.Play(SoundPlayer.ESound.vfl_hearts);
        }
        
        
        // Completion is checked on every drag move over the animal, even before focus, but
        // distance only grows while the game is active.
        if (strokeDistance >= maxStroke)
        {
            if (strokeWithItem)
            {
                // With a brush, the item is used on the animal and the day's brushing flag is set.
                animal.UseItem(item);
                animal.props.gotBrushedToday = true;
            }
            else
            {
                // no item means we played with hands
                animal.props.properties.Apply(nonItemStrokeProperties);
            }
            // The achievement distance is added before StopGame destroys this object and saves the
            // game.
            SaveData saveData = Game.GetSaveData();
            saveData.achievementData.totalStrokeDistance += strokeDistance;

            MinigameManager.StopGame();
        }
    }

    public void OnDragEnd(int _fingerIndex, Vector2 _fingerPos)
    {
        // Every drag end stops the particles, hides the brush and gives up focus if it was held.
        strokeEffect.enableEmission = false;
        brushImage.gameObject.SetActive(false);
        if (hasFocus)
        {
            FocusManager.ReleaseFocus(this);
            hasFocus = false;
        }
    }

    private void UpdateBrushImagePosition(Vector2 _fingerPos)
    {
        // Updates the screen position of the brush image. 
        // Applies the screen scale manager to make sure the position is correct in relation
        // to the touch position.

        GUITexture tex = brushImage.guiTexture;
        Rect rect = new Rect(_fingerPos.x, _fingerPos.y, 0, 0);
        // The finger position is converted through the UI scale manager's reverse scaling before
        // centering.
        rect = UIScaleManager.ReverseApplyScaleInfo(rect);

        // Getting the GUITexture width and height in order to adjust the brushImage position by 
        // half of its dimensions. This centers the touch down position inside the sprite
        int texWidth = 0;
        int texHeight = 0;
        // Without a texture the offset is zero, and the image's corner sits at the finger.
        if (tex.texture != null)
        {
            texWidth = tex.texture.width;
            texHeight = tex.texture.height;
        }

        Vector2 pos = new Vector2();
        // Integer division halves the size; for example, a 64×64 texture at a scaled finger
        // position of (300, 200) places the image at (268, 168).
        pos.x = rect.x - (texWidth / 2);
        pos.y = rect.y - (texHeight / 2);

        brushImage.position = pos;
        brushImage.ForceUiUpdate();
    }

    private Boolean IsFingerOverDog(Vector2 _fingerPos)
    {
        GameObject overObj = ClickRayCast.GetObjectUnderPoint((int)_fingerPos.x, (int)_fingerPos.y);
        // Only the animal's own game object counts; any other hit object, a child included, is
        // treated as outside.
        bool overDog = (overObj == animal.gameObject);
        return overDog;
    }

    /// <summary>
    /// Averages all 20 slots, old ones included, so the speed eases down over 20 idle frames.
    /// </summary>
    private float GetFingerSpeed()
    {
        float avg = 0.0f;
        for (int i = 0; i < fingerDeltas.Length; i++)
        {
            avg += fingerDeltas[i];
        }
        return avg / fingerDeltas.Length;
    }

    private void AddFingerDelta(float _delta)
    {
        fingerDeltas[lastFingerIndex] = _delta;
        lastFingerIndex++;
        // Wraps back to slot 0 after the last slot.
        if (lastFingerIndex >= fingerDeltas.Length)
        {
            lastFingerIndex = 0;
        }
    }

    public void UpdateFingerSpeedTracking()
    {
        // add 0 if not moved to let the anim ease out
        if (!fingerMoved)
        {
            AddFingerDelta(0.0f);
        }
        fingerMoved = false;
        // Outside an active game the animation plays at normal speed.
        float speed = 1.0f;

        // else calculate normally
        if (gameActive)
        {
            speed = (GetFingerSpeed() * sensitivity) + minAnimSpeed;
        }

        // update animation
        if (animal != null)
        {
            // Every animation state on the animal gets the same speed.
            foreach (AnimationState state in animal.gameObject.animation)
            {
                state.speed = speed;
            }
        }
    }

    public void OnDestroy()
    {
        // deactivate the game and enable zoom again
        gameActive = false;
        ClickBehaviorZoomTo.isEnabled = true;
        SwipeBehaviorZoomTo.isEnabled = true;
        Inventory.SetActive(true);

        // The effect was reparented to the animal in Setup, so it is destroyed explicitly here.
        if (strokeEffect != null)
        {
            strokeEffect.enableEmission = false;
            UnityEngine.Object.Destroy(strokeEffect.gameObject);
            strokeEffect = null;
        }
        if (hasFocus)
        {
            FocusManager.ReleaseFocus(this);
            hasFocus = false;
        }

        // reset previous state on dogs
        SkipAni();
        // Runs once more with gameActive false, which sets the animal's animations back to speed
        // 1.
        UpdateFingerSpeedTracking();

        // set camera to last target
        if (animal != null)
        {
            // The main camera switches to its temporary target before the camera is pointed back
            // at the animal's box.
            CameraControl mainCam = Camera.main.GetComponent<CameraControl>();
            if (mainCam != null)
            {
                mainCam.UseTempTargetNow();
            }
            CameraControl.GetInstance().SetTarget(animal.GetBox().gameObject);
        }

        // move the animal back to its pose target
        if (animal != null)
        {
            // Finally the animal goes back to its box's pose target.
            animal.SetToTarget(animal.GetBox().GetTargetByType(AnimalTargetType.Pose));
        }
    }

    private void SkipAni()
    {
        if (animal != null)
        {
            // Expects an AnimationQueue on the animal; the queue is cleared and the current
            // animation skipped.
            AnimationQueue q = (AnimationQueue)animal.GetComponent(typeof(AnimationQueue));
            q.ClearQueue();
            q.SkipAnimation();
        }
    }
}
