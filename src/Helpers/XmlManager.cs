/*
 * Produces an enveloping XML signature. The loaded report's root element is placed in a signature
 * Object with Id FATCA and referenced as #FATCA. It is canonicalized with exclusive C14N and
 * signed with the certificate's RSA private key, and the certificate itself goes into KeyInfo.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace RENBERIO.Fatca.Helpers {
  public enum XmlSignatureType {
    Enveloping
  }

  /// <summary>
  /// Signs the FATCA report the way IDES expects it.
  /// </summary>
  public static class XmlManager {
    private const string ObjectId = "FATCA";

    /// <summary>
    /// Registers the SHA-256 signature description under its URI, so SignedXml can create it when
    /// signWithSha256 is set.
    /// </summary>
    static XmlManager() {
      CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription), RSAPKCS1SHA256SignatureDescription.SignatureMethod);
    }

    /// <summary>
    /// Returns the input's XML declaration, if any, followed by the signature that holds the
    /// report's root element in its Object "FATCA", as UTF-8 bytes.
    /// </summary>
    public static byte[] Sign(XmlSignatureType signatureType, byte[] xml, X509Certificate2 certificate, bool signWithSha256) {
      if (xml == null || xml.Length == 0) {
        throw new ArgumentException("Нет данных для подписи: XML-файл пуст.", "xml");
      }

      if (certificate == null || !certificate.HasPrivateKey) {
        throw new CryptographicException("Сертификат отправителя не содержит закрытого ключа.");
      }

      // Whitespace is kept so that the signed content keeps the report's exact whitespace.
      var document = new XmlDocument { PreserveWhitespace = true };
      using (var stream = new System.IO.MemoryStream(xml)) {
        document.Load(stream);
      }

      var signedXml = new SignedXml(document) { SigningKey = certificate.GetRSAPrivateKey() };
      signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;

      var dataObject = new DataObject { Id = ObjectId };
      dataObject.Data = document.SelectNodes("/*");
      signedXml.AddObject(dataObject);

      var reference = new Reference("#" + ObjectId);
      reference.AddTransform(new XmlDsigExcC14NTransform());
      // Otherwise the signature and digest methods stay at SignedXml's defaults.
      if (signWithSha256) {
        signedXml.SignedInfo.SignatureMethod = RSAPKCS1SHA256SignatureDescription.SignatureMethod;
        reference.DigestMethod = RSAPKCS1SHA256SignatureDescription.ReferenceDigestMethod;
      }

      signedXml.AddReference(reference);

      var keyInfo = new KeyInfo();
      keyInfo.AddClause(new KeyInfoX509Data(certificate));
      signedXml.KeyInfo = keyInfo;
      signedXml.ComputeSignature();

      // GetXml returns only the Signature element, so the input's declaration is put back in front
      // of it.
      var declaration = document.FirstChild as XmlDeclaration;
      var result = (declaration != null ? declaration.OuterXml : String.Empty) + signedXml.GetXml().OuterXml;
      // UTF-8 without a byte order mark.
      return new UTF8Encoding(false).GetBytes(result);
    }
  }
}
