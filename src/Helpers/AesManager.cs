/*
 * Encrypts and decrypts files with AES in CBC mode with PKCS7 padding, and protects the AES key
 * and IV with a certificate's RSA key. A sender draws the key and IV with GenerateRandomKey,
 * encrypts the payload with EncryptFile and writes the joined key and IV with EncryptAesKey.
 * DecryptAesKey gives back the joined bytes, which the caller splits before calling DecryptFile.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace RENBERIO.Fatca.Helpers {
  /// <summary>
  /// AES-256 CBC session encryption of the payload and RSA (PKCS#1 v1.5) encryption of the session key.
  /// </summary>
  public static class AesManager {
    public const int KeySize = 256;

    /// <summary>
    /// Length is in bytes: 32 for a 256-bit key, 16 for an IV, which is the AES block size.
    /// </summary>
    public static byte[] GenerateRandomKey(int length) {
      var key = new byte[length];
      using (var rng = new RNGCryptoServiceProvider()) {
        rng.GetBytes(key);
      }

      return key;
    }

    public static void EncryptFile(string inputPath, string outputPath, byte[] key, byte[] iv) {
      using (var aes = CreateAes(key, iv)) {
        TransformFile(inputPath, outputPath, aes.CreateEncryptor());
      }
    }

    public static void DecryptFile(string inputPath, string outputPath, byte[] key, byte[] iv) {
      using (var aes = CreateAes(key, iv)) {
        TransformFile(inputPath, outputPath, aes.CreateDecryptor());
      }
    }

    /// <summary>
    /// Writes the key followed by the iv, encrypted with the certificate's public key.
    /// </summary>
    public static void EncryptAesKey(byte[] key, byte[] iv, X509Certificate2 certificate, string outputPath) {
      // Key bytes come first, then the IV: a 32-byte key and a 16-byte IV give 48 bytes, and the
      // reader must split them at the key length.
      var keyAndIv = new byte[key.Length + iv.Length];
      Buffer.BlockCopy(key, 0, keyAndIv, 0, key.Length);
      Buffer.BlockCopy(iv, 0, keyAndIv, key.Length, iv.Length);

      var rsa = (RSA)certificate.PublicKey.Key;
      File.WriteAllBytes(outputPath, rsa.Encrypt(keyAndIv, RSAEncryptionPadding.Pkcs1));
    }

    public static byte[] DecryptAesKey(byte[] encrypted, X509Certificate2 certificate) {
      if (!certificate.HasPrivateKey) {
        throw new CryptographicException("Сертификат " + certificate.Subject + " не содержит закрытого ключа.");
      }

      var rsa = (RSA)certificate.PrivateKey;
      return rsa.Decrypt(encrypted, RSAEncryptionPadding.Pkcs1);
    }

    private static Aes CreateAes(byte[] key, byte[] iv) {
      var aes = new AesCryptoServiceProvider();
      aes.KeySize = KeySize;
      aes.Mode = CipherMode.CBC;
      aes.Padding = PaddingMode.PKCS7;
      aes.Key = key;
      aes.IV = iv;
      return aes;
    }

    private static void TransformFile(string inputPath, string outputPath, ICryptoTransform transform) {
      using (transform)
      using (var input = File.OpenRead(inputPath))
      using (var output = File.Create(outputPath))
      using (var crypto = new CryptoStream(output, transform, CryptoStreamMode.Write)) {
        // Disposing the CryptoStream at the end of the block writes the final padded block, so the
        // output is complete only after that.
        input.CopyTo(crypto);
      }
    }
  }
}
