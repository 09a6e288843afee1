/*
 * Draws a cropped region of a texture with IMGUI. A group the size of the crop clips a full-size
 * texture drawn at minus the crop offset, so only the cropped part shows. The three-argument Draw
 * repeats the crop side by side to fill a width.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class Sprite : UnityEngine.ScriptableObject
{
    private UnityEngine.Texture texture;
    private UnityEngine.Rect cropRect;
    private UnityEngine.Rect groupRect;
    private UnityEngine.Rect drawRect;

    public float width;

    public float height;

    public Sprite()
    {
        this.cropRect = new UnityEngine.Rect(0, 0, 1, 1);
        this.groupRect = new UnityEngine.Rect(0, 0, 1, 1);
        this.drawRect = new UnityEngine.Rect(0, 0, 1, 1);
    }

    public static Sprite GetInstance(UnityEngine.Texture texture, UnityEngine.Rect crop)
    {
        Sprite sprite = UnityEngine.ScriptableObject.CreateInstance("Sprite") as Sprite;
        // The texture has to be set first because SetCrop reads its size.
        sprite.SetTexture(texture);
        sprite.SetCrop(crop);
        return sprite;
    }

    public virtual void Draw(float x, float y)
    {
        this.groupRect.x = x;
        this.groupRect.y = y;
        UnityEngine.GUI.BeginGroup(this.groupRect);
        UnityEngine.GUI.DrawTexture(this.drawRect, this.texture);
        UnityEngine.GUI.EndGroup();
    }

    public virtual void Draw(float x, float y, float w)
    {
        this.groupRect.x = x;
        this.groupRect.y = y;
        // With a crop 32 wide and w 80, tiles of 32, 32 and 16 are drawn, and the last is clipped
        // by its narrower group.
        while (w > 0)
        {
            float tileWidth = w < this.cropRect.width ? w : this.cropRect.width;
            this.groupRect.width = tileWidth;
            UnityEngine.GUI.BeginGroup(this.groupRect);
            // The draw rect is reset to the full texture width for each tile.
            this.drawRect.width = this.texture.width;
            UnityEngine.GUI.DrawTexture(this.drawRect, this.texture);
            UnityEngine.GUI.EndGroup();
            w -= tileWidth;
            this.groupRect.x = this.groupRect.x + tileWidth;
        }
        // The group width is restored so a later single Draw shows the full crop.
        this.groupRect.width = this.cropRect.width;
    }

    public virtual void SetTexture(UnityEngine.Texture texture)
    {
        this.texture = texture;
    }

    public virtual void SetCrop(UnityEngine.Rect crop)
    {
        this.width = crop.width;
        this.height = crop.height;
        this.cropRect.x = crop.x;
        this.cropRect.y = crop.y;
        this.cropRect.width = crop.width;
        this.cropRect.height = crop.height;
        this.groupRect.width = this.cropRect.width;
        this.groupRect.height = this.cropRect.height;
        // The negative offset places the crop's corner at the group's top left; a crop at x 64
        // draws the texture at x -64.
        this.drawRect.x = -crop.x;
        this.drawRect.y = -crop.y;
        this.drawRect.width = this.texture.width;
        this.drawRect.height = this.texture.height;
    }
}
