/*
 * Reads and writes a license as a small XML file under the application data path, through one
 * shared, lazily created repository. Parsing takes the activationID, expiryDate and signature from
 * under a license root and passes them to the License constructor, so its format checks apply.
 * GetLicense turns any load or parse failure, including a missing file, into null, while the
 * CreateLicense overloads let exceptions reach the caller. SaveLicense writes the same three
 * elements that parsing reads.
 */
using System;
using System.Xml;
using UnityEngine;

public class LicenseRepository {

    protected static LicenseRepository instance;

    public static LicenseRepository GetInstance() {
        LicenseRepository.instance = LicenseRepository.instance ?? new LicenseRepository();

        return LicenseRepository.instance;
    }

    public License CreateLicense(XmlDocument xml) {
        try {
            // A missing element makes SelectSingleNode return null, so reading InnerText throws
            // and the exception propagates.
            string activationID = xml.SelectSingleNode("/license/activationID").InnerText;
            string expiryDate = xml.SelectSingleNode("/license/expiryDate").InnerText;
            string signature = xml.SelectSingleNode("/license/signature").InnerText;

            return new License(activationID, signature, expiryDate);
        } catch {
            throw;
        }
    }

    public License CreateLicense(string xmlString) {
        try {
            XmlDocument xml = new XmlDocument();
            // With no resolver, external entities or DTDs referenced by the input are not fetched.
            xml.XmlResolver = null;
            xml.LoadXml(xmlString);

            return CreateLicense(xml);
        } catch (Exception) {
            throw;
        }
    }

    public License GetLicense() {
        try {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(GetLicenseFilename());

            return CreateLicense(xml);
        } catch {
            return null;
        }
    }

    public void SaveLicense(License license) {
        XmlDocument xml = new XmlDocument();
        XmlElement root = xml.CreateElement("license");
        xml.AppendChild(root);

        XmlElement activationID = xml.CreateElement("activationID");
        activationID.InnerText = license.GetActivationID();
        root.AppendChild(activationID);

        XmlElement expiryDate = xml.CreateElement("expiryDate");
        expiryDate.InnerText = license.GetExpiryDate();
        root.AppendChild(expiryDate);

        XmlElement signature = xml.CreateElement("signature");
        signature.InnerText = license.GetSignature();
        root.AppendChild(signature);

        xml.Save(GetLicenseFilename());
    }

    protected string GetLicenseFilename() {
        return GameManager.GetApplicationDataPath() + "/license.xml";
    }
}
