/*
 * Static table from material name to HD material. GetHDMaterial turns "Rock (Instance)" into the
 * key "Rock@HD" before the lookup.
 */
using System;
using System.Collections;
using UnityScript.Lang;
[Serializable]
public class MaterialLibrary : UnityEngine.MonoBehaviour
{
    [NonSerialized] private static Hashtable materials = new Hashtable();

    public static void AddHDMaterial(UnityEngine.Material material)
    {
        // Hashtable.Add throws if a material with the same name is already registered.
        MaterialLibrary.materials.Add(material.name, material);
    }

    public static UnityEngine.Material GetHDMaterial(string materialName)
    {
        // Removes as many characters as the suffix has without checking them, so the name must end
        // in " (Instance)".
        string key = materialName.Substring(0,
            Extensions.get_length(materialName) - Extensions.get_length(" (Instance)"));
        key = key + "@HD";
        return !MaterialLibrary.materials.ContainsKey(key)
            ? null
            : MaterialLibrary.materials[key] as UnityEngine.Material;
    }
}
