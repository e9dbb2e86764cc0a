using System;
using UnityEngine;

public static class SystemHelper
{
    public static float IOSVersion
    {
        get
        {
            var result = -1f;
            var version = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
            // Only the first character is parsed, and the result stays 0 when parsing fails.
            float.TryParse(version.Substring(0, 1), out result);

            Debug.Log("[SystemHelper] IOS version: " + result);

            return result;
        }
    }
}
