/*
 * Converts strings to and from Base64 by XOR-ing each character with the repeating characters of
 * KEY: decode goes Base64, then UTF-8, then XOR, and encode runs the reverse. A single shared
 * instance from getInstance is what the other files use for pool names, tags and coroutine names.
 */
using UnityEngine;
using System;
using System.Text;

public class EncryptManager {
    
    public const string KEY = "rsWikC";

    private static EncryptManager instance;

    /// <summary>
    /// Creates the instance on the first call and returns the same one afterwards.
    /// </summary>
    public static EncryptManager getInstance()
    {
        if (instance == null)
        {
            instance = new EncryptManager();
        }

        return instance;
    }

    public string decode(string text)
    {
        
        // Invalid Base64 makes this call throw; it sits outside xorMessage's try, so the exception
        // reaches the caller.
        byte[] DataToDecrypt = Convert.FromBase64String(text);
        string xorString = xorMessage(System.Text.Encoding.UTF8.GetString(DataToDecrypt));
        
        return xorString;
    }

    public string encode(string text)
    {
        byte[] DataToEncrypt = System.Text.Encoding.UTF8.GetBytes(xorMessage(text));
        string toBase64 = Convert.ToBase64String(DataToEncrypt);
        return toBase64;
    }
    
    string xorMessage(string message)
    {
        try
        {
            // Null input, or any exception inside the loop, returns null.
            if (message == null)
                return null;

            
            char[] keys = KEY.ToCharArray();
            
            char[] msg = message.ToCharArray();
            int msgLength = msg.Length;
            int KeyLength = keys.Length;

            
            char[] newMsg = new char[msgLength];
            
            for (int i = 0; i < msgLength; i++)
            {
                // The key index wraps with i % KeyLength; with the six-character KEY, index 6 uses
                // keys[0] again.
                newMsg[i] = (char)(msg[i] ^ keys[i % KeyLength]);
            }
            msg = null;
            keys = null;
            return new string(newMsg);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
