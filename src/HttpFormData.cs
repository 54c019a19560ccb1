/*
 * Wraps a Unity WWWForm for request fields; the long overload stores the number as its decimal
 * string.
 */
using UnityEngine;

public class HttpFormData
{
    public static string signatureValue = string.Empty;

    public WWWForm form = new WWWForm();

    public void AddField(string fieldName, string value)
    {
        form.AddField(fieldName, value);
    }

    public void AddField(string fieldName, long value)
    {
        form.AddField(fieldName, value.ToString());
    }
}
