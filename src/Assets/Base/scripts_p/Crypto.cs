using System;
using System.Collections;
using UnityScript.Lang;
using Prelude = UnityScript.Lang.Extensions;
[Serializable]
public class Crypto : UnityEngine.ScriptableObject
{
    public static string A1Encrypt(string s, Hashtable d)
    {
        string text = string.Empty;
        for (int num = 0; num < Prelude.get_length(s); num++)
        {
            string index = s.Substring(num, 1);
            string text2 = d[index] as string;
            int index2 = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.value * Prelude.get_length(text2));
            string text3 = text2.Substring(index2, 1);
            text = text + text3;
        }

        return text;
    }

    public static string A1Decrypt(string s, Hashtable d)
    {
        string text = string.Empty;
        for (int num = 0; num < Prelude.get_length(s); num++)
        {
            string index = s.Substring(num, 1);
            string str = d[index] as string;
            text = text + str;
        }

        return text;
    }

    public static Hashtable CreateA1DecryptDict(Hashtable d)
    {
        Hashtable hashtable = new Hashtable();
        string text = "0123456789";
        for (int num = 0; num < Prelude.get_length(text); num++)
        {
            string text2 = text.Substring(num, 1);
            string text3 = d[text2] as string;
            for (int i = 0; i < Prelude.get_length(text3); i++)
            {
                string key = text3.Substring(i, 1);
                hashtable.Add(key, text2);
            }
        }

        return hashtable;
    }
}
