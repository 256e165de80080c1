/*
 * Gates the full game behind license activation and signed game ids, and talks to a remote product
 * API for activation and update checks. Initialize loads any stored license into the static
 * license field when the runtime starts, and IsActivated and IsFullGameAvailable then read that
 * field. Activate sends the key and a short device id from GetDeviceUUID. On success it stores the
 * returned license both in the repository and in the field. Signature checks share one lazily
 * built RSA provider holding an embedded public key, and update info is fetched once and then
 * cached in a static field.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml;
using SmartLocalization;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;
using System.Threading;
using System;

public class ProductManager
{
    public const string WEBSITE_URL = "http://games-site.example/";
    public const string VERSION = "1.1.0";

    protected const string RSA_PUBLIC_KEY_XML = "<RSAKeyValue><Modulus>k8G0cOiX7aDBNlqnCu7ZjqtsaMl06GiTJ1NOTFFEKg4NSlhUAiOnWIikdCltQe9k21dRtORfTMTBhFD3OSKQHfcgmHkqr1zcsvdWHmMpSqx0LjHjlTrNpsjY0VfqIuZZj4g7GPSH/HwC1Y57v/I0KtO7O9pfyaz9HYGg/JAX+Wc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
    /// <summary>
    /// Built on first use by GetRSA and reused by every signature check.
    /// </summary>
    protected static RSACryptoServiceProvider rsa;
    /// <summary>
    /// Holds the first successfully parsed update info; it stays null after failed fetches, so
    /// later calls retry.
    /// </summary>
    protected static ProductUpdateInfo productUpdateInfo = null;
    /// <summary>
    /// Null until Initialize finds a stored license or Activate saves a valid one.
    /// </summary>
    protected static License license = null;

    // Use this for initialization
    [RuntimeInitializeOnLoadMethod]
    public static void Initialize()
    {
        license = LicenseRepository.GetInstance().GetLicense();
    }

    public static string GetDeviceUUID()
    {
        string deviceUUID = ComputeMD5Hash(SystemInfo.deviceUniqueIdentifier);
        // The MD5 hex string has 32 characters and only the first 8 are kept, so the id is 8
        // uppercase hex digits.
        return deviceUUID.Substring(0, 8).ToUpper();
    }

    public static bool IsActivated()
    {
        // HasLicense is checked first, so IsValid is never called on a null license;
        // Application.genuine must also hold.
        return HasLicense() && Application.genuine && GetLicense().IsValid();
    }

    public static bool IsFullGameAvailable(Game game)
    {
        if (IsActivated())
        {
            return true;
        }

        // Without activation, the game's id unlocks the full game if it verifies against any one
        // of three embedded Base64 signatures under the embedded public key.
        if (VerifyRSASignature(game.GetId(), "fvaHNxNhpcXfbBOGfWUJVcbIxbDQV1OKeCwoYXm9eyDRTLU9kWAKK7cMJy/PBIIE87vxyrl7zq9btPclVobSB7R9pHHfKdoFZizDf/ZtkaB/7KAOR2pglDO8QLLVxo0Y5XpnaS9TwU4U5i+lRb5UXHykPg80Rjie+MwR5/oFJ1o=", true))
        {
            return true;
        }

        if (VerifyRSASignature(game.GetId(), "WNYYrRoBZG3eAPK792iSDnDGs+Mzo+N/uowhdKCPNP+HRmgreYN3AFb0qUwbG65B1NsqdlKzby0zNvkGxFzokBSjkfyTskmvRF9zhVCmhT4tsm1MkRLRBRRDpUiSDbi92F0h7Yt4HzsyOb4hQHwR4Z18vccgKsjXPulVoS8COIU=", true))
        {
            return true;
        }

        if (VerifyRSASignature(game.GetId(), "HOSNmCuDwGTckWepnewPxpDjkGlt4NqEanG6QPNrbYk1ImuhdBdF68W7dGzQzJKKS+dwHyhBPA/7qQaBuw+YDr+0iv+IWXGDkWOYva6yYqZ4qMPaiJkqmq/JYKicvpMmW5lfW/btRoO2q5u1pvxWdMX096G7R02Ue8AdrNNWagk=", true))
        {
            return true;
        }

        return false;
    }

    public static void Activate(string activationCode)
    {
        UnityWebRequest webRequestResource = UnityWebRequest.Get("http://activation.vendor.example/productAPI/game-suite" +
            "?action=activate" +
            "&productKey=" + activationCode +
            "&deviceUUID=" + GetDeviceUUID() +
            "&language=" + GameManager.GetLanguage().GetId() +
            "&productVersion=" + VERSION
        );
        webRequestResource.Send();
        // Blocks the calling thread, polling every 100 ms, until the request finishes.
        while (!webRequestResource.isDone)
        {
            Thread.Sleep(100);
        }
        // A transport failure maps to ConnectionErrorException.
        if (webRequestResource.isError)
        {
            throw new ProductManager.ConnectionErrorException();
        }
        // A non-200 response that is not XML is treated as a connection problem as well.
        if (webRequestResource.responseCode != 200 && !webRequestResource.GetResponseHeader("Content-Type").StartsWith("text/xml"))
        {
            throw new ProductManager.ConnectionErrorException();
        }
        // A non-200 XML response carries the server's reason in /error/desc, which becomes the
        // ActivationErrorException message.
        if (webRequestResource.responseCode != 200 && webRequestResource.GetResponseHeader("Content-Type").StartsWith("text/xml"))
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(webRequestResource.downloadHandler.text);
            throw new ProductManager.ActivationErrorException(doc.SelectSingleNode("/error/desc").InnerText);
        }

        // Reached only on status 200, where the body is the license XML.
        try
        {
            string licenseXmlString = webRequestResource.downloadHandler.text;
            License license = LicenseRepository.GetInstance().CreateLicense(licenseXmlString);
            // A null or invalid license is dropped without an exception, and the current license
            // stays unchanged.
            if (license != null && license.IsValid())
            {
                LicenseRepository.GetInstance().SaveLicense(license);
                // Updating the cached field makes IsActivated reflect the activation at once.
                ProductManager.license = license;
            }
        }
        catch
        {
            throw;
        }
    }

    public static ProductUpdateInfo GetProductUpdateInfo()
    {
        // Only a successful response is cached; a network error or non-200 status returns null
        // without caching.
        if (productUpdateInfo == null)
        {
            // The query reports the current activation state along with language and version.
            UnityWebRequest webRequestResource = UnityWebRequest.Get("http://activation.vendor.example/productAPI/game-suite" +
                    "?language=" + GameManager.GetLanguage().GetId() +
                    "&productVersion=" + VERSION +
                    "&isActivated=" + ProductManager.IsActivated());
            webRequestResource.Send();
            while (!webRequestResource.isDone)
            {
                Thread.Sleep(100);
            }
            if (webRequestResource.isError)
            {
                return null;
            }
            if (webRequestResource.responseCode != 200)
            {
                return null;
            }

            string productUpdateInfoXmlString = webRequestResource.downloadHandler.text;
            productUpdateInfo = new ProductUpdateInfo(productUpdateInfoXmlString);
        }
        return productUpdateInfo;
    }

    /// <summary>
    /// Hashes the UTF-8 bytes of source with SHA-1 and checks them against the signature using the
    /// embedded public key. The signature is Base64-decoded when flagged and otherwise taken as raw
    /// UTF-8 bytes.
    /// </summary>
    public static bool VerifyRSASignature(string source, string signature, bool signatureInBase64)
    {
        try
        {
            var ByteConverter = new System.Text.UTF8Encoding();
            byte[] sourceBytes = ByteConverter.GetBytes(source);
            byte[] signatureBytes = signatureInBase64 ? System.Convert.FromBase64String(signature) : ByteConverter.GetBytes(signature);
            return GetRSA().VerifyData(sourceBytes, new SHA1CryptoServiceProvider(), signatureBytes);
        }
        catch
        {
            // Any exception, such as malformed Base64, counts as a failed check.
            return false;
        }
    }

    /// <summary>
    /// Lazily creates the provider and imports the public key from the XML constant.
    /// </summary>
    protected static RSACryptoServiceProvider GetRSA()
    {
        if (ProductManager.rsa == null)
        {
            ProductManager.rsa = new RSACryptoServiceProvider();
            ProductManager.rsa.FromXmlString(RSA_PUBLIC_KEY_XML);
        }
        return ProductManager.rsa;
    }

    protected static bool HasLicense()
    {
        return (ProductManager.license != null);
    }

    public static License GetLicense()
    {
        return ProductManager.license;
    }

    protected static string ComputeMD5Hash(string textToHash)
    {
        // Null or empty input yields an empty string instead of a hash.
        if ((textToHash == null) || (textToHash.Length == 0))
        {
            return string.Empty;
        }

        var md5Hash = new MD5CryptoServiceProvider();
        // Uses the platform default encoding, so the bytes hashed for non-ASCII text depend on
        // that encoding.
        var textToHashBytes = System.Text.Encoding.Default.GetBytes(textToHash);
        var hashBytes = md5Hash.ComputeHash(textToHashBytes);
        // BitConverter emits dash-separated uppercase hex pairs, and removing the dashes leaves 32
        // hex characters for the 16-byte hash.
        return System.BitConverter.ToString(hashBytes).Replace("-", string.Empty);
    }

    /// <summary>
    /// Thrown by Activate for network failures and for non-XML error responses.
    /// </summary>
    public class ConnectionErrorException : System.Exception
    {
    }

    /// <summary>
    /// Thrown by Activate with the server's error description as its message.
    /// </summary>
    public class ActivationErrorException : System.Exception
    {
        public ActivationErrorException(string errorDescription) : base(errorDescription)
        {
        }
    }
}
