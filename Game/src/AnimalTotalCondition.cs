/*
 * Shows a progress bar with the overall condition of the animal in the box the main camera
 * currently targets. The bar is hidden while the camera fades, when there is no target, or when
 * the box is empty. A hearts particle burst plays at the animal whenever the shown value changes
 * between frames.
 */
using UnityEngine;

public class AnimalTotalCondition : MonoBehaviour
{
    UIProgressBar bar;
    
    CameraControl cameraControl;

    ParticleSystem particle;
    /// <summary>
    /// The value -1 means no previous reading, so the first value after the bar appears does not
    /// count as a change. Real conditions are not negative.
    /// </summary>
    float lastValue = -1;

    public void Awake()
    {
        bar = GetComponentInChildren<UIProgressBar>();
        cameraControl = Camera.main.GetComponent<CameraControl>();
        // Awake needs a scene object with exactly this name. Its particle object stays inactive
        // until a burst is shown.
        particle = GameObject.Find("particle_hearts_totalAnimalCondition").GetComponentInChildren<ParticleSystem>();
        particle.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        UpdateBar();
    }

    public void Update()
    {
        // Once a burst has finished, its object is deactivated again.
        if (particle.gameObject.activeInHierarchy && !particle.IsAlive())
        {
            particle.gameObject.SetActive(false);
        }

        if (cameraControl.IsFading() || cameraControl.currentTarget == null)
        {
            Hide();
            return;
        }
        UpdateBar();
    }

    private void UpdateBar()
    {
        if (cameraControl.currentTarget == null)
        {
            return;
        }
        AnimalBox box = cameraControl.currentTarget.gameObject.GetComponent<AnimalBox>();
        if (box == null || box.IsFree())
        {
            Hide();
            return;
        }

        float value = box.GetAnimal().props.GetOverallAnimalCondition();

        bar.fill = value;
        Utils.SetActiveRecursively(bar.gameObject, true);


        // For example, a change from 0.5 to 0.6 plays a burst. After Hide resets lastValue to -1,
        // showing the bar again does not.
        bool valueChanged = (value != lastValue && lastValue >= 0);
        if (valueChanged)
        {
            ShowParticle(box.GetAnimal().transform);
        }
        lastValue = value;
    }

    private void Hide()
    {
        Utils.SetActiveRecursively(bar.gameObject, false);
        lastValue = -1;
    }

    private void ShowParticle(Transform _parent)
    {
        particle.transform.position = _parent.position;
        particle.gameObject.SetActive(true);
        particle.Clear();
        particle.Emit(10);

    }
}
