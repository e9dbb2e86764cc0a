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
            // Only the major version is parsed, and the result stays 0 when parsing fails.
            float.TryParse(version.Split('.')[0], out result);

            Debug.Log("[SystemHelper] IOS version: " + result);

            return result;
        }
    }
}
