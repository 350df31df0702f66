using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

#region FlurrayClass

/// <summary>
/// Static wrapper over FlurryAndroid; the integer constants name event categories and are not read
/// in these methods.
/// </summary>
public class FlurryClass
{
    public const int NONE = 0;
    public const int PROGRESSION = 1;
    public const int MONETIZATION = 2;
    public const int BOTH = 3;

    /// <summary>
    /// Starts the session with the API key and turns on logging, then sets the user ID.
    /// </summary>
    public static void StartFlurrySession()
    {
        FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
        FlurryAndroid.setLogEnabled(true);
        SetUserIDInFlurry();
    }

    public static void SetUserIDInFlurry()
    {
        // Sends an MD5 hash of the device identifier as the user ID, not the identifier itself.
        string userID = Md5Sum(SystemInfo.deviceUniqueIdentifier);
        FlurryAndroid.setUserID(userID);
    }

    /// <summary>
    /// Returns the UTF-8 MD5 digest as 32 lowercase hex characters.
    /// </summary>
    public static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // encrypt bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes back to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte pads to two hex digits, for example 10 becomes "0a", so the 16 bytes
            // always give 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        // The hash is already 32 characters, so this padding has no effect.
        return hashString.PadLeft(32, '0');
    }

    #region Track a discreet event and send it to Flurry

    /// <summary>
    /// This method sends events that are not specified to Monetization or Progression 
    /// category to Flurry
    /// </summary>
    /// <param name="eventName"></param>
    public static void SendEvent(string eventName)
    {
        FlurryAndroid.logEvent(eventName);
    }

    /// <summary>
    /// This method sends events that use dictionaries as a paramater and are not 
    /// explicitly specified to Monetization or Progression category to Flurry
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="parameters"></param>
    /// <param name="value"></param>
    public static void SendEvent(string eventName, Dictionary<string, string> parameters, int value = 0)
    {
        FlurryAndroid.logEvent(eventName, parameters);
    }


    #endregion Track a discreet event and send it to Flurry

    #region Track a stream of timed events and send them to Flurry

    /// <summary>
    /// This method starts a stream of timed events that are not specified to 
    /// Monetization or Progression category to Flurry
    /// </summary>
    /// <param name="eventName"></param>
    public static void StartTimedEvent(string eventName)
    {
        FlurryAndroid.logEvent(eventName, true);
    }

    /// <summary>
    /// This method starts a stream of timed events that have dictionaries as 
    /// paramaters and are not specified to Monetization or Progression 
    /// category to Flurry
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="parameters"></param>
    /// <param name="value"></param>
    public static void StartTimedEvent(string eventName, Dictionary<string, string> parameters, int value = 0)
    {
        FlurryAndroid.logEvent(eventName, parameters, true);
    }

    /// <summary>
    /// This method stops a stream of timed events that are not specified to 
    /// Monetization or Progression category to Flurry
    /// </summary>
    /// <param name="eventName"></param>
    public static void EndTimedEvent(string eventName)
    {
        FlurryAndroid.endTimedEvent(eventName);
    }

    /// <summary>
    /// This method stops a stream of timed events that have dictionaries as 
    /// paramaters and are not specified to Monetization or Progression 
    /// category to Flurry 
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="parameters"></param>
    /// <param name="value"></param>
    public static void EndTimedEvent(string eventName, Dictionary<string, string> parameters, int value = 0)
    {
        FlurryAndroid.endTimedEvent(eventName, parameters);
    }

    #endregion Track a stream of timed events and send them to Flurry

    #region All event

    /// <summary>
    /// Logs everything under the single event name "CustomEvent", with type, group and product as
    /// parameters.
    /// </summary>
    public static void sendGenericEvent(
                                        string type,
                                        string group,
                                        string product,
                                        string product_detail_1,
                                        string product_detail_2,
                                        string product_detail_3,
                                        string product_detail_4,
                                        string product_detail_5,
                                        string currency_delta,
                                        string currency_balance
                                        )
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // Dictionary.Add throws on duplicate keys, so each key must appear once.
        parameters.Add("type", type);
        parameters.Add("group", group);
        parameters.Add("product", product);
        parameters.Add("product_detail_1", product_detail_1);
        parameters.Add("product_detail_2", product_detail_2);
        parameters.Add("product_detail_3", product_detail_3);
        parameters.Add("product_detail_4", product_detail_4);
        parameters.Add("product_detail_5", product_detail_5);
        parameters.Add("currency_delta", currency_delta);
        parameters.Add("currency_balance", currency_balance);

        FlurryAndroid.logEvent("CustomEvent",parameters);
    }

    /// <summary>
    /// Logs under the given event name with five product details and two currency fields.
    /// </summary>
    public static void sendGenericEvent(
                                          string eventName,   
                                          string product_detail_1,
                                          string product_detail_2,
                                          string product_detail_3,
                                          string product_detail_4,
                                          string product_detail_5,
                                          string currency_delta,
                                          string currency_balance
                                          )
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("product_detail_1", product_detail_1);
        parameters.Add("product_detail_2", product_detail_2);
        parameters.Add("product_detail_3", product_detail_3);
        parameters.Add("product_detail_4", product_detail_4);
        parameters.Add("product_detail_5", product_detail_5);
        parameters.Add("currency_delta", currency_delta);
        parameters.Add("currency_balance", currency_balance);

        FlurryAndroid.logEvent(eventName, parameters);
    }

    #endregion All event

    #region Send All Events

    /// <summary>
    /// Sends each queued comma-joined event, then replaces the queue with an empty list.
    /// </summary>
    public static void SendFlurryEvents()
    {
        if (Global.flurryEventList != null)
        {
            foreach (string flurryEvent in Global.flurryEventList)
            {
                string[] flurryValues = flurryEvent.Split(',');
                // Each entry needs at least eight comma-separated fields or the indexing throws
                // partway through the queue, leaving it uncleared.
                sendGenericEvent(flurryValues[0], flurryValues[1], flurryValues[2], flurryValues[3], flurryValues[4], flurryValues[5], flurryValues[6], flurryValues[7]);
            }
            Global.flurryEventList = null;
            Global.flurryEventList = new List<string>();
        }
    }

    #endregion//

}

#endregion FlurrayClass
