/*
 * Holds one license's activation ID, signature and expiry date. The constructor rejects a null ID
 * or signature, and any ID not shaped as four then eight uppercase letters or digits. Validity is
 * decided by checking expiry first, then verifying the signature over the ID, expiry date and
 * device UUID.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class License {
    //in upppercase format
    private string activationID;
    private string signature;

    private string expiryDate; //format YYYY-MM-DD

    public License(string activationID, string signature, string expiryDate = "2999-12-31") {
        if (activationID == null || signature == null) {
            throw new ArgumentNullException();
        }

        if (!Regex.IsMatch(activationID, @"^[A-Z0-9]{4}-[A-Z0-9]{8}$")) {
            throw new ArgumentException();
        }

        this.activationID = activationID;
        this.signature = signature;
        this.expiryDate = expiryDate;
    }

    public string GetActivationID() {
        return activationID;
    }

    public string GetSignature() {
        return signature;
    }

    public string GetExpiryDate() {
        return expiryDate;
    }

    public bool HasExpired() {
        string todayDate = DateTime.Today.ToString("yyyy-MM-dd");

        // Both sides are zero-padded year-month-day strings, so string order matches date order;
        // the license counts as expired only after its expiry day, not on it.
        return todayDate.CompareTo(GetExpiryDate()) > 0;
    }

    public bool IsValid() {
        if (HasExpired()) {
            return false;
        }

        // The signed payload joins ID, expiry date and this device's UUID with colons, so an
        // altered date or another device's UUID fails verification.
        string payload = GetActivationID() + ":" + GetExpiryDate() + ":" + ProductManager.GetDeviceUUID();

        return ProductManager.VerifyRSASignature(payload, signature, true);
    }
}
