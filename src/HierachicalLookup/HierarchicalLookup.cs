/*
 * Holds a case-insensitive two-way lookup between keys and values for mobile lookup items, kept in
 * two separate lists: categories and features. Items are appended with AddCategory or AddFeature.
 * Categories or Features then translate a string against their own list through Translate, which
 * picks the direction from LookupType. LookupHelper supplies an attribute reader for XML nodes
 * that turns missing attributes into empty strings.
 */
using Carbon.Helpers;
using LookupLoader;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services.Discovery;
using System.Xml;

namespace Carbon.HierachicalLookup
{
    internal static class LookupHelper
    {
        #region XML Helpers

        /// <summary>
        /// Returns the attribute's inner text, or an empty string when the node has no attribute
        /// collection or lacks the named attribute; the node itself must not be null.
        /// </summary>
        public static string GetSaveAttributeText(XmlNode node, string attributeName)
        {
            string result = "";
            if (node.Attributes != null)
            {
                XmlAttribute xa = node.Attributes[attributeName];
                if (xa != null)
                {
                    result = xa.InnerText;
                }
            }
            return result;
        }


        #endregion
    }

    public class MobileLookupItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Class { get; set; }
        public List<MobileLookupItem> Children { get; set; }
    }

    public class MobileLookupItemClass
    {
        /// <summary>
        /// Kept as separate lists, so a string that appears as both a category and a feature
        /// resolves independently in each.
        /// </summary>
        private List<MobileLookupItem> categoryList;
        private List<MobileLookupItem> featureList;
        public string Key { get; set; }
        public string Value { get; set; }
        public MobileLookupItemClass()
        {
            categoryList = new List<MobileLookupItem>();
            featureList = new List<MobileLookupItem>();
        }

        public void AddCategory(MobileLookupItem item)
        {
            categoryList.Add(item);
        }
        public void AddFeature(MobileLookupItem item)
        {
            featureList.Add(item);
        }
        
        public string Features(string source, LookupType convertTo = LookupType.Value)
        {
            return Translate(featureList, source, convertTo);
        }
        public string Categories(string source, LookupType convertTo = LookupType.Value)
        {
            return Translate(categoryList, source, convertTo);
        }

        /// <summary>
        /// LookupType.Key maps a value back to its key and LookupType.Value maps a key to its
        /// value; any other LookupType falls through the switch and yields an empty string.
        /// </summary>
        private string Translate(List<MobileLookupItem> list, string source, LookupType convertTo = LookupType.Value)
        {
            string returnValue = string.Empty;
            switch (convertTo)
            {
                case LookupType.Key:
                    returnValue = GetKeyForValue(list, source);
                    break;
                case LookupType.Value:
                    returnValue = GetValueForKey(list, source);
                    break;
            }
            return returnValue;
        }
        

        /// <summary>
        /// Linear scan that returns the Value of the first item whose Key matches under
        /// CaseInsensitiveMatch; no match yields an empty string, so a missing key looks the same
        /// as an item whose Value is empty.
        /// </summary>
        private string GetValueForKey(List<MobileLookupItem> lookupList, string key)
        {
            string value = string.Empty;
            foreach (MobileLookupItem item in lookupList)
            {
                if (Fennozo.Extensions.String.String.CaseInsensitiveMatch(item.Key, key))
                {
                    value = item.Value;
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Reverse of GetValueForKey, matching on Value and returning the first hit's Key; a hit
        /// whose Key is empty also falls back to returning the input unchanged, e.g. "Red" comes
        /// back as "Red".
        /// </summary>
        private string GetKeyForValue(List<MobileLookupItem> lookupList, string value)
        {
            string key = string.Empty;
            foreach (MobileLookupItem item in lookupList)
            {
                if (Fennozo.Extensions.String.String.CaseInsensitiveMatch(item.Value, value))
                {
                    key = item.Key;
                    break;
                }
            }
            // bei nicht Fund wird value zurückgeliefert
            return string.IsNullOrEmpty(key) ? value : key;
        }
    }

}
