/*
 * Substitutes characters in strings of decimal digits. d maps each digit to a string of code
 * characters. A1Encrypt picks one of those characters at random for each digit, so the same input
 * gives different outputs. CreateA1DecryptDict inverts the table so that A1Decrypt maps each code
 * character back to its digit.
 */
using System;
using System.Collections;
using UnityScript.Lang;
[Serializable]
public class Crypto : UnityEngine.ScriptableObject
{
    public static string A1Encrypt(string s, Hashtable d)
    {
        string encrypted = string.Empty;
        for (int i = 0; i < Extensions.get_length(s); i++)
        {
            string digit = s.Substring(i, 1);
            string codes = d[digit] as string;
            // With 4 codes and a random value of 0.6, pick is floor(2.4) = 2.
            int pick = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.value * Extensions.get_length(codes));
            encrypted = encrypted + codes.Substring(pick, 1);
        }

        return encrypted;
    }

    public static string A1Decrypt(string s, Hashtable d)
    {
        string decrypted = string.Empty;
        for (int i = 0; i < Extensions.get_length(s); i++)
        {
            string code = s.Substring(i, 1);
            // A character missing from the table gives null, which concatenates as nothing, so it
            // is dropped from the output.
            string digit = d[code] as string;
            decrypted = decrypted + digit;
        }

        return decrypted;
    }

    public static Hashtable CreateA1DecryptDict(Hashtable d)
    {
        Hashtable hashtable = new Hashtable();
        // Only the keys "0" to "9" are inverted; any other keys in d are ignored.
        string digits = "0123456789";
        for (int n = 0; n < Extensions.get_length(digits); n++)
        {
            string digit = digits.Substring(n, 1);
            string codes = d[digit] as string;
            for (int i = 0; i < Extensions.get_length(codes); i++)
            {
                string key = codes.Substring(i, 1);
                // Hashtable.Add throws if one code character is listed under two digits, so the
                // digits' code sets must not overlap.
                hashtable.Add(key, digit);
            }
        }

        return hashtable;
    }
}
