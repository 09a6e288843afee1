/*
 * Builds GUI rects, points and offsets given in virtual units by multiplying each component by
 * VScreen.ppu; NewRect(5, 10, 100, 20) with ppu 2 gives (10, 20, 200, 40).
 */
using System;
using UnityScript.Lang;
[Serializable]
public class RGUI : UnityEngine.MonoBehaviour
{
    public static UnityEngine.Rect NewRect(float x, float y, float width, float height)
    {
        return new UnityEngine.Rect(x * VScreen.ppu, y * VScreen.ppu, width * VScreen.ppu, height * VScreen.ppu);
    }

    public static UnityEngine.Vector2 NewPoint(float x, float y)
    {
        return new UnityEngine.Vector2(x * VScreen.ppu, y * VScreen.ppu);
    }

    public static float Offset(float d)
    {
        return d * VScreen.ppu;
    }
}
