/*
 * Encrypts and decrypts strings with Rijndael in ECB mode with PKCS7 padding. Text is encoded as
 * UTF-8, transformed, and carried as Base64, and Decrypt reverses each step. The key is the UTF-8
 * bytes of the given string, so it must encode to 16, 24 or 32 bytes, or setting Key throws. ECB
 * uses no IV, so equal input with the same key always gives equal output.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class StringCrypt
{
    private RijndaelManaged _rijndaelManaged;

    public StringCrypt(string key)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        _rijndaelManaged = new RijndaelManaged();
        _rijndaelManaged.Key = keyArray;
        _rijndaelManaged.Mode = CipherMode.ECB;
        _rijndaelManaged.Padding = PaddingMode.PKCS7;
    }

    public string Encrypt(string input)
    {
        byte[] toEncryptArray = Encoding.UTF8.GetBytes(input);

        ICryptoTransform cTransform = _rijndaelManaged.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public string Decrypt(string input)
    {
        // The input must be Base64 of bytes encrypted with the same key; malformed Base64 or bad
        // padding throws.
        byte[] toEncryptArray = Convert.FromBase64String(input);

        ICryptoTransform cTransform = _rijndaelManaged.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Encoding.UTF8.GetString(resultArray);
    }
}
