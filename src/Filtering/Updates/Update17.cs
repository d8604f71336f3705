/*
 * Copies the Volltext node text into the container and parses it into full-text search items. The
 * text is a chain of four-field records "searchIn;includeExclude;value;andOr" joined by
 * semicolons. The first regex checks the whole chain and splits it into records, and the second
 * reads the fields of each record. Each record with a non-empty value becomes a FullTextSearchItem
 * appended to VolltextItemList, which is not cleared first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Carbon.DataModel;
using System.Text.RegularExpressions;
using Carbon.Enums;

namespace Carbon.Filtering.Updates
{
    class Update17
    {
        public virtual FilterContainer Start(FilterContainer filterContainer,XmlNode node)
        {
            XmlNode tempNode = node.SelectSingleNode("Volltext");

            if (tempNode != null && !string.IsNullOrEmpty(tempNode.InnerText))
            {
                filterContainer.Volltext = tempNode.InnerText;
                #region transform

                // Group 1 is the first record, and group 2 repeats, capturing each further record
                // with its leading ';'. For example, "1;0;abc;1;2;1;xyz;0" gives "1;0;abc;1" and
                // ";2;1;xyz;0".
                Regex r = new Regex(@"^([0-3];[01];.*?;[01])(;[0-3];[01];.*?;[01])*?$");

                MatchCollection mts;

                mts = r.Matches(filterContainer.Volltext);

                List<string> searchValues = new List<string>();
            
                // Text that does not match the pattern as a whole yields no match, so Volltext is
                // still set but no items are added.
                if(mts.Count > 0 && !string.IsNullOrEmpty(mts[0].Groups[1].Value))
                searchValues.Add(mts[0].Groups[1].Value);


                if (mts.Count > 0 && mts[0].Groups[2].Captures.Count > 0)
                {
                    foreach (Capture item in mts[0].Groups[2].Captures)
                    {
                        searchValues.Add(item.Value);
                    }
                }

                if (searchValues.Count > 0)
                {
                    // The optional leading ';' lets one pattern read both the first record and the
                    // captured later ones; ";2;1;xyz;0" gives SearchIn 2, IncludeExlude 1, Value
                    // xyz and AndOr 0.
                    r = new Regex(@"^;?((?<SearchIn>[0-3]);(?<IncludeExlude>[01]);(?<Value>.*?);(?<AndOr>[01]))$");

                    foreach (string item in searchValues)
                    {

                        Match mt = r.Match(item);

                        if (mt.Success && !string.IsNullOrEmpty(mt.Groups[r.GroupNumberFromName("Value")].Value))
                        {
                            FullTextSearchItem ftsi = new FullTextSearchItem();

                            bool conversionSearchInSuccus, conversionInEkludeSucces, conversionAndOrSuccess;
                            int searchInValue, includeExcludeValue, andOrValue;

                            conversionSearchInSuccus = Int32.TryParse(mt.Groups[r.GroupNumberFromName("SearchIn")].Value,out searchInValue);
                            conversionInEkludeSucces = Int32.TryParse(mt.Groups[r.GroupNumberFromName("IncludeExlude")].Value, out includeExcludeValue);

                            string value = mt.Groups[r.GroupNumberFromName("Value")].Value;
                            conversionAndOrSuccess = Int32.TryParse(mt.Groups[r.GroupNumberFromName("AndOr")].Value, out andOrValue);

                            if (!string.IsNullOrEmpty(value) & conversionSearchInSuccus & conversionInEkludeSucces & conversionAndOrSuccess)
                            {
                                // The parsed digits are cast straight to the enums, so the
                                // numbering of SearchType, IncludeType and AndOrType must match
                                // the stored digits.
                                ftsi.SearchType = (SearchType)searchInValue;

                                ftsi.IncludeType = (IncludeType)includeExcludeValue;

                                ftsi.Content = value;

                                ftsi.AndOrType = (AndOrType)andOrValue;

                                filterContainer.VolltextItemList.Add(ftsi);
                            }
                        }
                    }
                }

                #endregion
            }
            
            return filterContainer;
        }
    }
}
