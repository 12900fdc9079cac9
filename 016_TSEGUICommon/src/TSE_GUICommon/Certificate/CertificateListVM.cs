/*
 * Wraps X509 certificates as view models for display. The list constructor turns each certificate
 * of a CertificateList into a CertificateVM. Each CertificateVM copies the certificate's text
 * fields and raw public key once, at construction, and then adds a SHA-256 hash of that key. The
 * parameterless list constructor starts empty.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using CytaNex.Certificate;
using CytaNex.Helper.ByteList;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.Certificate
{
  public class CertificateListVM : ListVM<CertificateVM>

  {
    public CertificateListVM(CertificateList pCertList)
    {
      // A null list yields an empty view model instead of an exception.
      if (pCertList != null)
      {
        foreach (var cert in pCertList)
        {
          Add(new CertificateVM(cert));
        }
      }
    }

    public CertificateListVM()
    {
      
    }
  }

  public class CertificateVM : ABaseVM
  {
    public X509Certificate2 Model { get; set; }
    public string Format { get; set; }
    public string Serial { get; set; }
    public string Issuer { get; set; }
    public ByteListVM PublicKey { get; set; }
    public string ValidTime { get; set; }
    public string KeyAlgorithmParameters { get; set; }
    public string ThumbPrint { get; set; }
    public ByteListVM PublicKeyHash { get; set; }

    public CertificateVM(X509Certificate2 pModel)
    {
      try
      {
        if (pModel == null)
          return;

        Model = pModel;

        // The effective and expiration dates, as the framework formats them, joined by " - ".
        ValidTime = pModel.GetEffectiveDateString() + " - " + pModel.GetExpirationDateString();
        Format = pModel.GetFormat();
        Issuer = pModel.Issuer;
        var pk = pModel.PublicKey.EncodedKeyValue.RawData;
        PublicKey = new ByteListVM(new ByteList(pk));
        Serial = pModel.SerialNumber;
        KeyAlgorithmParameters = pModel.GetKeyAlgorithmParametersString();
        ThumbPrint = pModel.Thumbprint;
        PublicKeyHash = GetPublicKeyHash(PublicKey.Model);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Hashes the raw public key bytes with SHA-256, so a present key gives 32 bytes and a null key
    /// gives null.
    /// </summary>
    private static ByteListVM GetPublicKeyHash (ByteList pPublicKeyAsString)
    {
      if (pPublicKeyAsString == null)
      {
        return null;
      }
      var shaM = System.Security.Cryptography.SHA256.Create();
      if (shaM == null)
      {
        throw new Exception();
      }
      return new ByteListVM(new ByteList(shaM.ComputeHash(pPublicKeyAsString.ToArray())));
    
    }
  }
}
