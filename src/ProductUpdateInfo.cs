/*
 * Parses an update description XML holding the latest product version and a download link, and
 * compares that version with a given version string.
 */
using System.Xml;
using UnityEngine;

public class ProductUpdateInfo
{
    protected string updateURL;
    protected System.Version currentVersion;

    public ProductUpdateInfo(string xmlString)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xmlString);

        // Both /product/currentVersion and /product/updateURL must exist, because InnerText is
        // read from each node directly.
        string currentVersionString = doc.SelectSingleNode("/product/currentVersion").InnerText;
        updateURL = doc.SelectSingleNode("/product/updateURL").InnerText;
        currentVersion = new System.Version(currentVersionString);
    }

    public bool IsNewerThan(string versionString)
    {
        // Components are compared numerically, so a current 1.10.0 is newer than 1.9.0.
        var version = new System.Version(versionString);
        return currentVersion > version;
    }

    public string GetUpdateURL()
    {
        return updateURL;
    }
}
