// Stand-in for Unity's WWWForm: text fields sent as application/x-www-form-urlencoded by WWW and UnityWebRequest.Post.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Text fields in the order added. A null value is sent as an empty one (Unity's serialized strings are
    /// never null, where this stand-in's may be).
    /// </summary>
    public class WWWForm
    {
        internal const string UrlEncodedType = "application/x-www-form-urlencoded";

        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            if (fieldName == null) throw new ArgumentNullException(nameof(fieldName));
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));

        /// <summary>The fields as name=value pairs joined by '&amp;', each part percent-escaped, in UTF-8.</summary>
        public byte[] data
        {
            get
            {
                var text = new StringBuilder();
                foreach (var pair in fields)
                {
                    if (text.Length > 0) text.Append('&');
                    text.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value));
                }
                return Encoding.UTF8.GetBytes(text.ToString());
            }
        }
    }
}
