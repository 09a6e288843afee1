/*
 * Returns the folder that contains the data folder, the second-to-last part of dataPath split on
 * '/': "/home/dev/Game/Assets" gives "Game".
 */
using System;
using UnityScript.Lang;
[Serializable]
public class Project : UnityEngine.MonoBehaviour
{
    public static string GetName()
    {
        string dataPath = UnityEngine.Application.dataPath;
        UnityScript.Lang.Array folders =
            new UnityScript.Lang.Array(dataPath.Split(new char[] {"/"[0]}));
        return folders[folders.length - 2] as string;
    }
}
