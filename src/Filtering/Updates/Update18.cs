/*
 * Migrates the make and model selection of a stored filter into a FilterContainer. Start first
 * resolves the make from the Marke node. GetModels and GetExclusion then each merge two sources
 * for that make: comma-separated name lists from the old nodes and structured elements from the
 * new nodes. Old entries are read first, and both merges keep only the first wrapper per
 * DisplayName. A new-format element may name a whole model group, which becomes a parent wrapper
 * whose children ResolveModelGroups flattens into the list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Carbon.DataModel;
using MergedLookupLibrary.DataModels;
using Carbon.LibraryDataCenter;
using Carbon.Enums;
using System.Linq;
using Carbon.WPF_FilterInput;

namespace Carbon.Filtering.Updates
{
    public class Update18
    {
        /// <summary>
        /// Separator between model names in the old Modelle and Modellausschluss nodes.
        /// </summary>
        public const char STRING_SPLITTER = ',';
        /// <summary>
        /// Each old/new pair is read together: the old node holds a name list, and the new node
        /// holds child elements with Mk, Ak and Ck key attributes.
        /// </summary>
        public const string OLD_MODEL_NODE = "Modelle";
        public const string NEW_MODEL_NODE = "NewModelle";

        public const string OLD_MODEL_EXCLUSION_NODE = "Modellausschluss";
        public const string NEW_MODEL_EXCLUSION_NODE = "NewExcludeModelle";

        public const string OLD_MAKE_NODE = "Marke";

        /// <summary>
        /// Resolves the stored make by display name, mobile or AS24 value or mobile key
        /// (case-insensitive), keeping the make already set when none fits, then rebuilds models
        /// and exclusions for that make; without a make both lists end up null.
        /// </summary>
        public virtual FilterContainer Start(FilterContainer filterContainer, XmlNode node)
        {
            // Any exception from the node read or the make lookup is swallowed, so the make stays
            // as it was and model loading below still runs.
            try
            {
                XmlNode makeNode = node.SelectSingleNode(OLD_MAKE_NODE);

                if (makeNode != null)
                {
                    filterContainer.SelectedMake = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(
                        x => new[] { x.DisplayValue, x.MMesaValue, x.AsApiValue, x.MMesaKey }.Any(v => string.Equals(v, makeNode.InnerText.Trim(), StringComparison.CurrentCultureIgnoreCase)))
                        ?? filterContainer.SelectedMake;
                }
            }
            catch (Exception)
            {
            }
            // This must run after the make is resolved, because both loaders search only that
            // make's models; a make with no matching nodes yields empty lists rather than null.
            filterContainer.NewModels = GetModels(node, filterContainer.SelectedMake);
            filterContainer.NewExclusion = GetExclusion(node, filterContainer.SelectedMake);

            return filterContainer;
        }

        /// <summary>
        /// Builds the included models from the old list first, then the new elements, each inside
        /// its own try so a failure in one source keeps the other's results.
        /// </summary>
        private List<ModelWrapper> GetModels(XmlNode node, Make selectedMake)
        {
            if (selectedMake == null)
                return null;

            List<ModelWrapper> output = new List<ModelWrapper>();

            List<ModelWrapper> temp = null;

            //old
            try
            {
                temp = LoadModelsFromStringList(node, OLD_MODEL_NODE, selectedMake);

                if (temp != null)
                    output.AddRange(temp);
            }
            catch (Exception)
            {
            }

            //new
            try
            {
                temp = LoadNewModellRelatedFilterSettings(node, (NEW_MODEL_NODE), selectedMake);

                if (temp != null)
                    output.AddRange(temp);
            }
            catch (Exception)
            {
            }

            List<ModelWrapper> uniqueModels = new List<ModelWrapper>();

            // Deduplication by DisplayName keeps the first occurrence, so an old-format entry wins
            // over a new-format one with the same name, even if the old one has no NEWModel.
            foreach (ModelWrapper wrap in output)
            {
                if (!uniqueModels.Any(x => x.DisplayName.Equals(wrap.DisplayName)))
                    uniqueModels.Add(wrap);
            }

            return uniqueModels;
        }

        /// <summary>
        /// Does the same merge as GetModels but reads the exclusion nodes; the two lists are built
        /// independently, so one model can appear in both.
        /// </summary>
        private List<ModelWrapper> GetExclusion(XmlNode node, Make selectedMake)
        {
            if (selectedMake == null)
                return null;

            List<ModelWrapper> output = new List<ModelWrapper>();

            List<ModelWrapper> temp = null;

            //old
            try
            {
                temp = LoadModelsFromStringList(node, OLD_MODEL_EXCLUSION_NODE, selectedMake);

                if (temp != null)
                    output.AddRange(temp);
            }
            catch (Exception)
            {
            }

            //new
            try
            {
                temp = LoadNewModellRelatedFilterSettings(node, NEW_MODEL_EXCLUSION_NODE, selectedMake);
                
                if (temp != null)
                    output.AddRange(temp);
            }
            catch (Exception)
            {
            }

            List<ModelWrapper> uniqueModels = new List<ModelWrapper>();

            foreach (ModelWrapper wrap in output)
            {
                if (!uniqueModels.Any(x => x.DisplayName.Equals(wrap.DisplayName)))
                    uniqueModels.Add(wrap);
            }

            return uniqueModels;
        }

        /// <summary>
        /// Returns null when the node is absent and a possibly empty list when it is present; both
        /// callers treat the two alike when merging.
        /// </summary>
        private List<ModelWrapper> LoadModelsFromStringList(XmlNode filter, string nodeTag, Make selectedMake)
        {
            #region old Model loading

            List<ModelWrapper> output = new List<ModelWrapper>();

            XmlNode node = filter.SelectSingleNode(nodeTag);

            if (node != null)
            {
                string stringValue = node.InnerText;

                if (!string.IsNullOrEmpty(stringValue))
                {
                    string[] input = stringValue.Split(new char[] { STRING_SPLITTER }, StringSplitOptions.RemoveEmptyEntries);

                    List<string> values = input.Select(x => x.Trim()).ToList();

                    // The make's models are spread over several Models collections, so they are
                    // flattened into one list before any name lookup.
                    List<Models> mdlss = selectedMake.GetModels();
                    List<Model> mdls = new List<Model>();

                    List<ModelGroup> mg = selectedMake.GetModelGroup();

                    foreach (Models item in mdlss)
                    {
                        mdls.AddRange(item.GetModels());
                    }

                    MergedLookupLibrary.DataModels.Model temp;

                    foreach (string item in values)
                    {
                        temp = null;

                        // An entry containing "alle Modelle" stands for a whole model group; every
                        // other entry names a single model.
                        if (!item.Contains("alle Modelle"))
                        {
                            // Matches the display name case-insensitively; an unknown name is
                            // still kept as a checked wrapper with only DisplayName set and no
                            // NEWModel.
                            temp = mdls.FirstOrDefault(x => x.DisplayValue.ToLower().Equals(item.ToLower()));

                            ModelWrapper tempModel = new ModelWrapper(ModelTypeEnum.Child);

                            if (temp != null)
                            {
                                tempModel.NEWModel = temp;
                                tempModel.DisplayName = temp.DisplayValue;
                                tempModel.IsChecked = true;

                                output.Add(tempModel);
                            }
                            else
                            {
                                tempModel.DisplayName = item;
                                tempModel.IsChecked = true;

                                output.Add(tempModel);
                            }
                        }
                        else
                        {
                            // The suffix is replaced only in its exact two-space form: "X  (alle
                            // Modelle)" gives variationA "X (alle)" and variationB "X"; otherwise
                            // both variations equal the entry.
                            string variationA = item.Replace("  (alle Modelle)", " (alle)");
                            string variationB = item.Replace("  (alle Modelle)", "");

                            ModelGroup mgroup = null;

                            // Six lookups run in a fixed order, AsApiValue, MMesaValue and
                            // DisplayValue for variationA and then the same three for variationB;
                            // all are case-insensitive and the first hit wins.
                            mgroup = mg.FirstOrDefault(x => x.AsApiValue.ToLower().Equals(variationA.ToLower().Trim()));

                            if (mgroup == null)
                                mgroup = mg.FirstOrDefault(x => x.MMesaValue.ToLower().Equals(variationA.ToLower().Trim()));

                            if (mgroup == null)
                                mgroup = mg.FirstOrDefault(x => x.DisplayValue.ToLower().Equals(variationA.ToLower().Trim()));

                            if (mgroup == null)
                                mgroup = mg.FirstOrDefault(x => x.AsApiValue.ToLower().Equals(variationB.ToLower().Trim()));

                            if (mgroup == null)
                                mgroup = mg.FirstOrDefault(x => x.MMesaValue.ToLower().Equals(variationB.ToLower().Trim()));

                            if (mgroup == null)
                                mgroup = mg.FirstOrDefault(x => x.DisplayValue.ToLower().Equals(variationB.ToLower().Trim()));

                            // A group entry that matches nothing is dropped silently; a found
                            // group expands to all its models, skipping any whose display value is
                            // already among the output's resolved models.
                            if (mgroup != null)
                            {
                                foreach (Model singleModel in mgroup.GetModels())
                                {
                                    ModelWrapper tempModel = new ModelWrapper(ModelTypeEnum.Child);

                                    tempModel.NEWModel = singleModel;
                                    tempModel.DisplayName = singleModel.DisplayValue;
                                    tempModel.IsChecked = true;

                                    if (!output.Any(x=>x.NEWModel != null && x.NEWModel.DisplayValue.Equals(singleModel.DisplayValue)))
                                    {
                                        output.Add(tempModel);
                                    }
                                }
                            }
                        }
                    }
                }

                return output;
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Collects one wrapper per child element of every node with this tag, drops children whose
        /// keys match neither a model nor a group, and then flattens group parents. Each child is
        /// cast to XmlElement, so a non-element child throws, and the caller's catch then discards
        /// this whole source.
        /// </summary>
        private List<ModelWrapper> LoadNewModellRelatedFilterSettings(XmlNode filter, string tagName, Make filterMake)
        {
            List<ModelWrapper> output = new List<ModelWrapper>();

            XmlNodeList nodes = filter.SelectNodes(tagName);

            if (nodes != null && filterMake != null && nodes.Count > 0)
            {
                ModelWrapper tempModel;
                foreach (XmlNode node in nodes)
                {
                    if (node.HasChildNodes)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            tempModel = LoadOldNewModel((XmlElement)childNode, filterMake);

                            if (tempModel != null)
                            {
                                output.Add(tempModel);
                            }
                        }
                    }
                }
            }

            // This runs on an empty list too, so the method never returns null.
            output = ResolveModelGroups(output);

            return output;
        }

        /// <summary>
        /// Keeps each group parent in input order, then appends the parents' children and the plain
        /// entries, skipping any DisplayName already present. Example: [parent P with children A
        /// and B, then C, then A] gives [P, A, B, C].
        /// </summary>
        private List<ModelWrapper> ResolveModelGroups(List<ModelWrapper> input)
        {
            List<ModelWrapper> tempModels = new List<ModelWrapper>();

            List<ModelWrapper> output = new List<ModelWrapper>();

            foreach (ModelWrapper item in input)
            {
                if (item.ModelGroupOfParent != null)
                {
                    tempModels.AddRange(item.ModelGroupOfParent);

                    output.Add(item);
                }
                else
                {
                    tempModels.Add(item);
                }
            }

            foreach (ModelWrapper item in tempModels)
            {
                if(!output.Any(x=>x.DisplayName.Equals(item.DisplayName)))
                    output.Add(item);
            }

            return output;
        }

        /// <summary>
        /// Resolves one element from its Mk, Ak and Ck attributes, trying a single model first and
        /// then a model group; returns null if neither matches.
        /// </summary>
        private ModelWrapper LoadOldNewModel(XmlElement node, Make selectedMake)
        {
            // GetAttribute returns an empty string for a missing attribute, and the emptiness
            // checks below use that to skip the key.
            string MobileKey = node.GetAttribute("Mk");
            string AS24Key = node.GetAttribute("Ak");
            string CarbonKey = node.GetAttribute("Ck");

            List<Models> mdlss = selectedMake.GetModels();
            List<Model> mdls = new List<Model>();

            foreach (Models item in mdlss)
            {
                mdls.AddRange(item.GetModels());
            }

            MergedLookupLibrary.DataModels.Model temp = null;

            // Key order decides which model wins: MMesaKey by Mk, then AsApiKey by Ak, then a
            // case-insensitive DisplayValue match on Ck.
            if (!string.IsNullOrEmpty(MobileKey))
            {
                temp = mdls.FirstOrDefault(x => x.MMesaKey.Equals(MobileKey));
            }
            if (temp == null && !string.IsNullOrEmpty(AS24Key))
            {
                temp = mdls.FirstOrDefault(x => x.AsApiKey.Equals(AS24Key));
            }
            if (temp == null && !string.IsNullOrEmpty(CarbonKey))
            {
                temp = mdls.FirstOrDefault(x => x.DisplayValue.ToLower().Equals(CarbonKey.ToLower()));
            }
                
            if (temp != null)
            {
                ModelWrapper model = new ModelWrapper(ModelTypeEnum.Child);
                model.DisplayName = temp.DisplayValue;
                model.NEWModel = temp;
                model.IsChecked = true;

                return model;
            }
            else if (temp == null)
            {
                List<ModelGroup> mg = selectedMake.GetModelGroup();

                if (mg != null && mg.Count > 0)
                {
                    // The group fallback uses exact, case-sensitive comparisons in this order:
                    // MMesaKey by Mk, AsApiKey by Ak, then MMesaValue and AsApiValue, both against
                    // Ck.
                    ModelGroup modelGroup = mg.FirstOrDefault(x => x.MMesaKey.Equals(MobileKey));

                    if (modelGroup == null)
                        modelGroup = mg.FirstOrDefault(x => x.AsApiKey.Equals(AS24Key));

                    if (modelGroup == null)
                        modelGroup = mg.FirstOrDefault(x => x.MMesaValue.Equals(CarbonKey));

                    if (modelGroup == null)
                        modelGroup = mg.FirstOrDefault(x => x.AsApiValue.Equals(CarbonKey));

                    if (modelGroup != null)
                    {
                        // The parent wraps the group itself as a Model and carries its checked
                        // children in ModelGroupOfParent, which ResolveModelGroups later flattens
                        // into the list.
                        ModelWrapper parentModel = new ModelWrapper(ModelTypeEnum.Parent);
                        parentModel.DisplayName = modelGroup.DisplayValue;
                        parentModel.NEWModel = new Model(modelGroup);

                        // The children come from the helper's model list for this make and group,
                        // and each is wrapped as a checked child.
                        var groupModels = MergedLookUpHelper.GetExtendedModelListFromModelGroup(selectedMake, modelGroup);

                        List<ModelWrapper> childs = new List<ModelWrapper>();

                        foreach (var item in groupModels)
	                    {
                            ModelWrapper childModelWrap = new ModelWrapper(ModelTypeEnum.Child);
                            childModelWrap.DisplayName = item.DisplayValue;
                            childModelWrap.NEWModel = item;
                            childModelWrap.IsChecked = true;

                            childs.Add(childModelWrap);
	                    }

                        parentModel.ModelGroupOfParent = new List<ModelWrapper>();
                        parentModel.ModelGroupOfParent.AddRange(childs);
                        parentModel.IsChecked = true;

                        return parentModel;
                    }
                }
            }

            return null;
        }
    }
}
