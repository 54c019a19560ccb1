/*
 * Loads welrotroConfig.csv once, on the first instance() call, into a dictionary mapping the first
 * ';'-separated field of each line to the second, and answers lookups from it.
 */
using System.Collections.Generic;

namespace WelroTro
{
    /// <summary>
    /// Key and value table read from welrotroConfig.csv.
    /// </summary>
    public class WelrotroConfig
    {
        private static WelrotroConfig _instance = null;

        public static WelrotroConfig instance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroConfig();
                _instance.InitData(WelrotroCSVFile.GetInstance().LoadFile("welrotroConfig.csv"));
            }
            return _instance;
        }

        private Dictionary<string, string> configValues = new Dictionary<string, string>();

        private void InitData(string text)
        {
            // Line endings are normalised to '\r' so that files saved with \r\n, \n or \r split
            // the same way.
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");

            string[] textArr = text.Split('\r');
            // Starts at 1 to skip the header line; a later line with the same key overrides an
            // earlier one.
            for (int i = 1; i < textArr.Length; i++)
            {
                if (textArr[i].Equals(string.Empty))
                {
                    continue;
                }
                string[] lineItemArr = textArr[i].Split(';');
                configValues[lineItemArr[0]] = lineItemArr[1];
            }
        }

        public string getConfigValue(string key)
        {
            string value;
            if (configValues.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public int getConfigValueInt(string key)
        {
            // int.Parse throws when the key is missing (null) or the value is not a number.
            return int.Parse(getConfigValue(key));
        }
    }
}
