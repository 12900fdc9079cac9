/*
 * Declares stream encryption and decryption, plus reading an expiry date from a license stream.
 */
using System;
using System.IO;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface ICryptoService
    {
        Stream Encrypt(Stream pInputStream);

        Stream Decrypt(Stream pInputStream);

        DateTime GetExpireDateFromLicense(Stream pFileStream);
    }
}
