/*
 * Defines message severity and category values, and a certificate handler that accepts a server
 * certificate only when its public key string equals Static_ServiceVariable.ServicePublicKey.
 */
using System.Security.Cryptography.X509Certificates;
using Static;
using UnityEngine.Networking;

namespace Assets.scripts.Utility
{
    public enum ErrorSeverity
    {
        Success,
        Warning,
        Danger
    }

    public enum ErrorCategory
    {
        Ethernet,
        Warning
    }

    public class AcceptAllCertificatesSignedWithASpecificKeyPublicKey : CertificateHandler
    {
        protected override bool ValidateCertificate(byte[] certificateData)
        {
            return X509CertificateLoader.LoadCertificate(certificateData).GetPublicKeyString() == Static_ServiceVariable.ServicePublicKey;
        }
    }
}
