/*
 * Parses the embedded merged makes-and-models XML into a tree of HierarchicalLookupData. There is
 * one root entry per Make element, with Model children directly below it and ModelGroup children
 * that hold their own Model children. Attributes are read through GetSaveAttributeText, so absent
 * data shows up as empty strings rather than null. The Carbon key and value prefer the as_
 * attributes and fall back to the m_ ones, while the AS24 and MobileMesa fields keep each source's
 * own attributes. HasAutoscout and HasMobile record whether each source's homepage value is
 * present.
 */
using LookupLoader;
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using Carbon.Properties;
using System.Web.Services.Discovery;

namespace Carbon.HierachicalLookup
{
    public class HierarchicalLookupReader
    {
        /// <summary>
        /// Builds a fresh list on each call by parsing the MergedLookup resource string, reading
        /// only Make elements directly under the MergedMakesAndModels root. The tree goes Make,
        /// then Model or ModelGroup, then Model inside a group; deeper nesting or other element
        /// names are not read. Within a make, direct models are added before groups.
        /// </summary>
        public List<HierarchicalLookupData> LoadMergedLookup()
        {
            var lookup = new List<HierarchicalLookupData>();

            var document = Carbon.Properties.Resources.MergedLookup;
            var xml = new XmlDocument();
            xml.LoadXml(document);
            foreach (XmlNode node in xml.SelectNodes("MergedMakesAndModels/Make"))
            {
                if (node != null)
                {
                    var value = GetAnyValue(node);
                    var key = GetAnyKey(node);
                    var hasAS = HasAutoscoutAttributes(node);
                    var hasMS = HasMobileAttributes(node);
                    var mobileKey = GetMobileMesaKey(node);
                    var mobileValue = GetMobileMesaValue(node);
                    var as24Key = GetAS24Key(node);
                    var as24Value = GetAS24Value(node);


                    // The make entry is added to the result before its children are filled, so the
                    // list holds the same object that later receives them.
                    var nodeData = new HierarchicalLookupData() { CarbonKey = key, CarbonValue = value, HasMobile = hasMS, HasAutoscout = hasAS, MobileMesaKey = mobileKey, MobileMesaValue = mobileValue, AS24Key = as24Key, AS24Value = as24Value };
                    lookup.Add(nodeData);
                    // Direct models carry every field, both sources' keys and values plus the
                    // presence flags, and hang straight off the make.
                    var subNodes = node.SelectNodes("Model");

                    if (subNodes != null)
                    {
                        foreach (XmlNode subNode in subNodes)
                        {
                            value = GetAnyValue(subNode);
                            key = GetAnyKey(subNode);
                            hasAS = HasAutoscoutAttributes(subNode);
                            hasMS = HasMobileAttributes(subNode);
                            mobileKey = GetMobileMesaKey(subNode);
                            mobileValue = GetMobileMesaValue(subNode);
                            as24Key = GetAS24Key(subNode);
                            as24Value = GetAS24Value(subNode);

                            var subNodeData = new HierarchicalLookupData();
                            subNodeData.CarbonKey = key;
                            subNodeData.CarbonValue = value;
                            subNodeData.HasAutoscout = hasAS;
                            subNodeData.HasMobile = hasMS;
                            subNodeData.MobileMesaKey = mobileKey;
                            subNodeData.MobileMesaValue = mobileValue;
                            subNodeData.AS24Key = as24Key;
                            subNodeData.AS24Value = as24Value;
                            nodeData.Children.Add(subNodeData);
                        }
                    }

                    // Group entries are marked IsGroup and carry only MobileMesaGroupKey, taken
                    // from m_MesaKey; their AS24 and MobileMesa key and value fields stay unset.
                    var subNodes2 = node.SelectNodes("ModelGroup");
                    if (subNodes2 != null && subNodes2.Count > 0)
                    {
                        foreach (XmlNode subNode in subNodes2)
                        {
                            value = GetAnyValue(subNode);
                            key = GetAnyValue(subNode);
                            hasAS = HasAutoscoutAttributes(subNode);
                            hasMS = HasMobileAttributes(subNode);

                            // Strips the source-specific suffixes and appends a uniform one, e.g.
                            // "3er(Reihe)" becomes "3er (alle Modelle)";
                            // ModelHelper.GetSelectedModels looks for this "alle Modelle" text to
                            // accept a group as matched.
                            value = value.Replace("(alle)", "");
                            value = value.Replace("(Reihe)", "");
                            value = value + " (alle Modelle)";

                            var subNodeData = new HierarchicalLookupData() { IsGroup = true, CarbonKey = key, CarbonValue = value, HasAutoscout = hasAS, HasMobile = hasMS };
                            subNodeData.MobileMesaGroupKey = GetMobileMesaKey(subNode);
                            // The group is attached to the make before its own models are read, so
                            // models inside a group sit one level deeper than direct models.
                            nodeData.Children.Add(subNodeData);

                            var subNodes3 = subNode.SelectNodes("Model");
                            if (subNodes3 != null && subNodes3.Count > 0)
                            {
                                foreach (XmlNode subNode2 in subNodes3)
                                {
                                    try
                                    {
                                        value = GetAnyValue(subNode2);
                                        key = GetAnyKey(subNode2);
                                        hasAS = HasAutoscoutAttributes(subNode2);
                                        hasMS = HasMobileAttributes(subNode2);
                                        mobileKey = GetMobileMesaKey(subNode2);
                                        mobileValue = GetMobileMesaValue(subNode2);
                                        as24Key = GetAS24Key(subNode2);
                                        as24Value = GetAS24Value(subNode2);

                                        var subNode2Data = new HierarchicalLookupData() { IsGroup = false, CarbonKey = key, CarbonValue = value };
                                        subNode2Data.AS24Key = as24Key;
                                        subNode2Data.AS24Value = as24Value;
                                        subNode2Data.MobileMesaKey = mobileKey;
                                        subNode2Data.MobileMesaValue = mobileValue;

                                        subNode2Data.HasAutoscout = hasAS;
                                        subNode2Data.HasMobile = hasMS;

                                        subNodeData.Children.Add(subNode2Data);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return lookup;
        }

        /// <summary>
        /// The Carbon key: as_HomepageKey wins, and m_HomepageKey is used only when the former is
        /// missing or empty; if both are absent the result is an empty string.
        /// </summary>
        string GetAnyKey(XmlNode node)
        {
            var key = GetSaveAttributeText(node, "as_HomepageKey");
            if (key == "")
            {
                // then check mobile
                key = GetSaveAttributeText(node, "m_HomepageKey");
            }
            return key;
        }
        /// <summary>
        /// The source-specific getters do no fallback, so an entry that exists on only one side has
        /// empty fields for the other.
        /// </summary>
        string GetAS24Key(XmlNode node)
        {
            return GetSaveAttributeText(node, "as_HomepageKey");
        }
        string GetMobileMesaKey(XmlNode node)
        {
            return GetSaveAttributeText(node, "m_MesaKey");
        }
        /// <summary>
        /// Same preference order as GetAnyKey, applied to the homepage values instead of the keys.
        /// </summary>
        string GetAnyValue(XmlNode node)
        {
            var value = GetSaveAttributeText(node, "as_HomepageValue");
            if (value == "")
            {
                // then check mobile
                value = GetSaveAttributeText(node, "m_HomepageValue");
            }
            return value;
        }

        string GetAS24Value(XmlNode node)
        {
            return GetSaveAttributeText(node, "as_HomepageValue");
        }

        string GetMobileMesaValue(XmlNode node)
        {
            return GetSaveAttributeText(node, "m_MesaValue");
        }

        /// <summary>
        /// A source counts as present by its homepage value alone; a node carrying only
        /// m_HomepageKey or m_MesaKey still reports false.
        /// </summary>
        bool HasMobileAttributes(XmlNode node)
        {
            var hasAttributes = false;
            var mobileValue = GetSaveAttributeText(node, "m_HomepageValue");
            if (!string.IsNullOrEmpty(mobileValue))
            {
                hasAttributes = true;
            }
            return hasAttributes;
        }

        /// <summary>
        /// Same rule for the as_ side: only a non-empty as_HomepageValue makes this true.
        /// </summary>
        bool HasAutoscoutAttributes(XmlNode node)
        {
            var hasAttributes = false;
            var as24Value = GetSaveAttributeText(node, "as_HomepageValue");
            if (!string.IsNullOrEmpty(as24Value))
            {
                hasAttributes = true;
            }
            return hasAttributes;
        }

        /// <summary>
        /// Behaves like LookupHelper.GetSaveAttributeText and never returns null, which the == ""
        /// comparisons in GetAnyKey and GetAnyValue rely on.
        /// </summary>
        string GetSaveAttributeText(XmlNode node, string attributeName)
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
    }
}
