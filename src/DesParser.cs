/*
 * Encrypts and decrypts byte data with DES, using the one static array as both key and IV on every
 * call. Each method writes its input through a CryptoStream in write mode into a MemoryStream and
 * flushes the final block, so encryption adds padding and decryption checks and strips it. The
 * byte-array methods return the result, or null on any exception; the CStream overload decrypts
 * the stream's buffer and writes the plaintext back into that same stream.
 */
using System.IO;
using System.Security.Cryptography;
using System;
using UnityEngine;
public class DesParser
{

    /// <summary>
    /// Serves as both key and IV in all three methods, so data only decrypts while this array holds
    /// the same bytes it had at encryption.
    /// </summary>
    private static byte[] IV = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

    /// <summary>
    /// DES加密
    /// </summary>
    /// <param name="bStr">待转换的字节数组</param>        
    /// <returns>转换后的字节数组</returns>
    public static byte[] Encrypt(byte[] bStr)
    {
        byte[] privateKey = IV;
        try
        {
            DESCryptoServiceProvider Des = new DESCryptoServiceProvider();
            MemoryStream _MemoryStream = new MemoryStream();
            CryptoStream CryptStream = new CryptoStream(_MemoryStream, Des.CreateEncryptor(privateKey, privateKey), CryptoStreamMode.Write);
            CryptStream.Write(bStr, 0, bStr.Length);
            // FlushFinalBlock pads the last partial block to DES's 8-byte block size: a 10-byte
            // input comes out as 16 bytes, and a 16-byte input as 24.
            CryptStream.FlushFinalBlock();
            return _MemoryStream.ToArray();
        }
        catch
        {
            return null;
        }
    }


    /// <summary>
    /// DES解密
    /// </summary>
    /// <param name="bStr">待转换的字节数组</param>
    /// <returns>转换后的字节数组</returns>
    public static byte[] Decrypt(byte[] bStr)
    {
        try
        {
            byte[] privateKey = IV;
            DESCryptoServiceProvider Des = new DESCryptoServiceProvider();
            MemoryStream _MemoryStream = new MemoryStream();
            CryptoStream CryptStream = new CryptoStream(_MemoryStream, Des.CreateDecryptor(privateKey, privateKey), CryptoStreamMode.Write);
            CryptStream.Write(bStr, 0, bStr.Length);
            CryptStream.FlushFinalBlock();
            return _MemoryStream.ToArray();
        }
        catch
        {
            return null;
        }
    }


    /// <summary>
    /// DES解密
    /// </summary>
    /// <param name="stream">待转换的数据流</param>
    public static void Decrypt(CStream stream)
    {
        try
        {
            byte[] privateKey = IV;
            DESCryptoServiceProvider Des = new DESCryptoServiceProvider();
            MemoryStream _MemoryStream = new MemoryStream();
            CryptoStream CryptStream = new CryptoStream(_MemoryStream, // 绑定到这个内存二进制流上
                Des.CreateDecryptor(privateKey, privateKey), CryptoStreamMode.Write);
            CryptStream.Write(stream.Buffer, 0, stream.Buffer.Length); // 写入
            CryptStream.FlushFinalBlock();
			// Reset only runs after decryption has succeeded, so a decryption failure leaves the
			// stream's original contents in place.
			stream.Reset(true);
            byte[] bts = _MemoryStream.ToArray();

            stream.WriteIn(bts, 0, bts.Length);
            CryptStream.Close();
            _MemoryStream.Close();
        }
        catch
        {

        }
    }
}
