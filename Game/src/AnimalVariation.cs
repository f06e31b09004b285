/*
 * Describes one animal variation as a loadable resource: portrait, model texture, identity data
 * and starting Properties. CopyToAnimal applies these to a freshly instantiated basePrefab, and
 * AnimalFactory.CreateAnimal uses it this way. CopyFromAnimal captures the same data back from an
 * existing animal.
 */
using UnityEngine;

public class AnimalVariation : MonoBehaviour
{
    public Texture2D portraitTexture;
    public Texture modelTexture;
    public bool isPurchasableBonusAnimal; // can be bought in shop
    public int prefabId;
    public bool gender;
    public int age;
    public string nameLocaId;
    public AnimalIllness illness;
    public Properties properties;

    // reference to base animal prefab for restore
    public Animal basePrefab;

    public AnimalVariation()
    {
    }

    public void CopyFromAnimal(Animal _animal)
    {
        portraitTexture = _animal.portrait;
        modelTexture = GetTextureFromPrefab(_animal.gameObject);
        prefabId = _animal.props.prefabId;
        gender = _animal.props.gender;
        age = _animal.props.age;
        nameLocaId = _animal.props.nameLocaId;
        illness = _animal.props.illness;
        
        // properties
        properties = new Properties();
        properties.animalType = _animal.props.properties.animalType;
        properties.Apply(_animal.props.properties);
    }

    public void CopyToAnimal(Animal _animal)
    {
        _animal.portrait = portraitTexture;

        // Accessing .material gives each renderer its own material instance, so swapping the
        // texture affects only this animal and not other users of the shared material.
        SkinnedMeshRenderer[] renderer = _animal.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < renderer.Length; i++)
        {
            renderer[i].material.mainTexture = modelTexture;
        }
        _animal.props.prefabId = prefabId;
        _animal.props.gender = gender;
        _animal.props.age = age;
        _animal.props.nameLocaId = nameLocaId;
        _animal.props.illness = illness;

        // properties
        _animal.props.properties.animalType = properties.animalType;
        _animal.props.properties.Apply(properties);
    }

    /// <summary>
    /// The clone is only read for its renderer's sharedMaterial texture and is destroyed
    /// immediately. The result is null when no SkinnedMeshRenderer exists.
    /// </summary>
    private Texture GetTextureFromPrefab(GameObject _obj)
    {
        // create temporary object, because sharedMaterial is int the prefab..
        GameObject obj = (GameObject)GameObject.Instantiate(_obj);
        SkinnedMeshRenderer mesh = obj.GetComponentInChildren<SkinnedMeshRenderer>();
        Texture texture = null;
        if (mesh != null)
        {
            texture = mesh.sharedMaterial.mainTexture;
        }


        GameObject.DestroyImmediate(obj);

        return texture;
    }
}
