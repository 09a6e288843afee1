/*
 * Shows only the scene objects that belong to the areas the activator is currently inside. Init
 * must run before any controller starts: it takes a snapshot of the scene's GameObjects into gos
 * and clears the shared mask. Each controller's Start then claims the next power-of-two bit, adds
 * itself to areas, and adds that bit to the AreaItem mask of every object its collider bounds
 * touch. Trigger enter and exit by the activator set or clear the bit in areasMask, and
 * UpdateVisibility then turns tagged objects on or off. No object is toggled until enableUpdate is
 * set.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class AreaController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Controllers in the order their Start ran; a controller's index here is the position of its
    /// bit.
    /// </summary>
    [NonSerialized] public static UnityScript.Lang.Array areas;
    [NonSerialized] public static UnityScript.Lang.Array gos;
    /// <summary>
    /// Sum of the bits of the areas currently shown; each bit is added or removed at most once, so
    /// the sum acts as a bitwise OR.
    /// </summary>
    [NonSerialized] public static int areasMask;
    /// <summary>
    /// Init clears this, so UpdateVisibility does nothing until it is set to true.
    /// </summary>
    [NonSerialized] public static bool enableUpdate;
    /// <summary>
    /// Only this object's trigger entries and exits change areasMask.
    /// </summary>
    [NonSerialized] public static UnityEngine.GameObject activator;

    /// <summary>
    /// ShowOnlyInitialAreas includes this area's bit only when this is true.
    /// </summary>
    public bool visibleAtStart;

    /// <summary>
    /// This controller's single bit: 2 raised to its index in areas, so the third controller to
    /// start gets 4.
    /// </summary>
    [NonSerialized] private int checkMask;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        // This is read before the Push, so the exponent equals the number of controllers that
        // started earlier; an int holds distinct single bits only for exponents 0 to 30.
        this.checkMask = (int) UnityEngine.Mathf.Pow(2f, AreaController.areas.length);
        AreaController.areas.Push(this);
        for (int i = 0; i < AreaController.gos.length; i++)
        {
            UnityEngine.GameObject gameObject = AreaController.gos[i] as UnityEngine.GameObject;
            // Skips inactive objects, this area's own object, cameras and lights.
            if (!(!gameObject.activeInHierarchy || gameObject == this.gameObject ||
                  gameObject.camera || gameObject.light))
            {
                // Other area objects and objects marked ExcludeFromAreas never get an AreaItem.
                if (!(gameObject.GetComponent<AreaController>() != null ||
                      gameObject.GetComponent<ExcludeFromAreas>() != null))
                {
                    AreaItem areaItem = gameObject.GetComponent<AreaItem>();
                    if (areaItem == null)
                    {
                        // The component is reused on later visits, so bits from several
                        // controllers build up on the same mask.
                        areaItem = gameObject.AddComponent<AreaItem>();
                    }

                    if (!areaItem.excluded)
                    {
                        // An object with none of the tested components stays outside and gets no
                        // bit.
                        bool inside = default(bool);
                        // Particle systems are tested first, by pivot position only, even if they
                        // also have a renderer.
                        if (gameObject.GetComponent<UnityEngine.ParticleSystem>() != null)
                        {
                            inside = this.collider.bounds.Contains(gameObject.transform.position);
                        }
                        else if (gameObject.renderer)
                        {
                            // A rendered object counts as inside when its renderer bounds overlap
                            // the collider bounds, even partly.
                            inside = this.collider.bounds.Intersects(gameObject.renderer.bounds);
                        }
                        else if (gameObject.GetComponent<UnityEngine.Animation>() != null ||
                                 gameObject.particleEmitter != null)
                        {
                            inside = this.collider.bounds.Contains(gameObject.transform.position);
                        }

                        // An object touching the areas with bits 1 and 4 ends up with mask 5.
                        areaItem.mask = areaItem.mask + (!inside ? 0 : this.checkMask);
                    }
                }
            }
        }
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        bool activate = other.gameObject == AreaController.activator;
        if (activate)
        {
            // A second enter without an exit in between does not add the bit twice.
            activate = (AreaController.areasMask & this.checkMask) == 0;
        }

        if (!activate) return;
        AreaController.areasMask += this.checkMask;
        AreaController.UpdateVisibility();
    }

    public virtual void OnTriggerExit(UnityEngine.Collider other)
    {
        bool deactivate = other.gameObject == AreaController.activator;
        if (deactivate)
        {
            // The bit is removed only if it is set, which keeps areasMask from going negative or
            // borrowing from other bits.
            deactivate = (AreaController.areasMask & this.checkMask) != 0;
        }

        if (!deactivate) return;
        AreaController.areasMask -= this.checkMask;
        AreaController.UpdateVisibility();
    }

    public static void UpdateVisibility()
    {
        if (!AreaController.enableUpdate) return;
        // With no area shown, nothing is toggled, so the objects that were active stay active
        // after the last area is left.
        if (AreaController.areasMask == 0) return;
        for (int i = 0; i < AreaController.gos.length; i++)
        {
            UnityEngine.GameObject gameObject = AreaController.gos[i] as UnityEngine.GameObject;
            AreaItem areaItem = gameObject.GetComponent<AreaItem>();
            // Objects with no AreaItem, excluded objects and objects in no area (mask 0) are never
            // toggled.
            if (!(areaItem == null || areaItem.excluded || areaItem.mask == 0))
            {
                // An object is active when it shares at least one bit with the shown areas: mask 5
                // is hidden when areasMask is 2 and shown when it is 4.
                gameObject.SetActive(!((areaItem.mask & AreaController.areasMask) == 0));
            }
        }
    }

    public static void ShowAllAreas()
    {
        // The mask is rebuilt from zero so the sum is exactly the OR of all the bits.
        AreaController.areasMask = 0;
        for (int i = 0; i < AreaController.areas.length; i++)
        {
            AreaController areaController = AreaController.areas[i] as AreaController;
            AreaController.areasMask += areaController.checkMask;
        }

        AreaController.UpdateVisibility();
    }

    public static void ShowOnlyInitialAreas()
    {
        AreaController.areasMask = 0;
        for (int i = 0; i < AreaController.areas.length; i++)
        {
            AreaController areaController = AreaController.areas[i] as AreaController;
            if (areaController.visibleAtStart)
            {
                AreaController.areasMask += areaController.checkMask;
            }
        }

        AreaController.UpdateVisibility();
    }

    public static void Init()
    {
        AreaController.areas = new UnityScript.Lang.Array();
        // Objects created after Init are not in gos and are never toggled.
        AreaController.gos =
            new UnityScript.Lang.Array(UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject)));
        AreaController.areasMask = 0;
        AreaController.enableUpdate = false;
    }
}
