/*
 * Swaps scene materials for HD versions. Each instance's Awake registers a base name mapped to its
 * HD material in a shared table. The first Start to run then goes through all scene GameObjects
 * once, swaps each renderer material whose base name is in the table, marks the switch done and
 * drops the table. Because the table is then null, the next Awake creates a new one and clears
 * switchDone, so objects in a later scene are switched again.
 */
using System;
using System.Collections;
using UnityScript.Lang;
[Serializable]
public class MaterialSwitcher : UnityEngine.MonoBehaviour
{
    [NonSerialized] private static bool switchDone;

    [NonSerialized] private static Hashtable materialsHD;

    public UnityEngine.Material material;

    public UnityEngine.Material materialHD;

    public virtual void Awake()
    {
        if (materialsHD == null)
        {
            MaterialSwitcher.materialsHD = new Hashtable();
            MaterialSwitcher.switchDone = false;
        }

        string name = this.material.name;
        // A material named like "Rock@HD" with no materialHD set registers itself under "Rock".
        bool materialIsHD = name.EndsWith("@HD");
        if (materialIsHD) materialIsHD = !this.materialHD;
        if (materialIsHD)
        {
            name = name.Substring(0, Extensions.get_length(name) - Extensions.get_length("@HD"));
            MaterialSwitcher.materialsHD.Add(name, this.material);
            return;
        }

        // Without an HD material this logs an error but still adds the entry, with a null value.
        if (!this.materialHD) UnityEngine.Debug.LogError("HD Material required.");
        MaterialSwitcher.materialsHD.Add(name, this.materialHD);
    }

    public static UnityEngine.Material GetHDMaterial(string materialName)
    {
        // "Rock (Instance)" becomes the key "Rock".
        string key = materialName.Substring(0,
            Extensions.get_length(materialName) - Extensions.get_length(" (Instance)"));
        return !MaterialSwitcher.materialsHD.ContainsKey(key)
            ? null
            : MaterialSwitcher.materialsHD[key] as UnityEngine.Material;
    }

    public virtual void Start()
    {
        // Only the first Start after the table was filled does the switch.
        if (MaterialSwitcher.switchDone) return;
        UnityEngine.GameObject[] gameObjects =
            (UnityEngine.GameObject[]) UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
        for (int i = 0; i < gameObjects.Length; i++)
        {
            UnityEngine.GameObject gameObject = gameObjects[i];
            if (!gameObject.renderer) continue;
            // renderer.materials gives instanced copies, whose names end in " (Instance)", which
            // is the suffix that GetHDMaterial removes.
            UnityEngine.Material[] materials = gameObject.renderer.materials;
            if (materials == null) continue;
            for (int j = 0; j < materials.Length; j++)
            {
                UnityEngine.Material hDMaterial =
                    MaterialSwitcher.GetHDMaterial(materials[j].name);
                if (hDMaterial) materials[j] = hDMaterial;
            }
            // The array has to be assigned back for the swaps to reach the renderer.
            gameObject.renderer.materials = materials;
        }

        MaterialSwitcher.switchDone = true;
        MaterialSwitcher.materialsHD = null;
    }
}
