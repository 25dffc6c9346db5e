/*
 * Describes RSA PKCS#1 v1.5 signing with SHA-256 for XML signatures, naming the algorithm types
 * and handing out formatter and deformatter objects bound to a given key with SHA-256 already
 * selected.
 */
using System;
using System.Security.Cryptography;

namespace RENBERIO.Fatca.Helpers {
  public sealed class RSAPKCS1SHA256SignatureDescription : SignatureDescription {
    public const string SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
    public const string ReferenceDigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
    public RSAPKCS1SHA256SignatureDescription() {
      KeyAlgorithm = typeof(RSACryptoServiceProvider).FullName;
      DigestAlgorithm = typeof(SHA256Managed).FullName;
      FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
      DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
    }

    /// <summary>
    /// A null key raises a plain Exception here, before the deformatter constructor is reached.
    /// </summary>
    public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key) {
      if (key == null)
        throw new Exception("Указан неправильный ключ для RSAPKCS1SHA256SignatureDescription!");

      var _deformatter = new RSAPKCS1SignatureDeformatter(key);
      // The hash algorithm must be set before verifying; without it the deformatter cannot check a
      // signature.
      _deformatter.SetHashAlgorithm("SHA256");
      return _deformatter;
    }

    public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key) {
      if (key == null)
        throw new Exception("Указан неправильный ключ для RSAPKCS1SHA256SignatureDescription!");

      var _formatter = new RSAPKCS1SignatureFormatter(key);
      _formatter.SetHashAlgorithm("SHA256");
      return _formatter;
    }
  }
}
