/*
 * Turns raw feature keys from a vehicle listing into lookup entries on a CarContainer, with one
 * static method for each kind of feature. Each method first checks that the container exists and
 * the key is non-empty, and most trim the key. It then asks the feature lookup, reached through
 * LibDataCenter.Instance and usually given the market, for a matching entry. On a hit some methods
 * copy the entry's display name into a scalar field, and most file the entry once in the
 * container's Features dictionary under a category. Every method swallows all exceptions, so a
 * failure leaves the container as far as it had got; SetEquipment alone returns data, the keys it
 * could not resolve.
 */
using Carbon.DataModel;
using Features.DataModels;
using MobileLookupData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Carbon.LibraryDataCenter
{
    /// <summary>
    /// Holds no fields of its own; each method writes into the CarContainer passed to it, so
    /// repeated calls on the same container build up entries in its Features dictionary while calls
    /// on different containers stay apart.
    /// </summary>
    public static class FeatureWrapperParser
    {
        /// <summary>
        /// Sets the exterior colour.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetExteriorColour(VehicleMarket market,
            CarContainer carContainer, string key)
        {
            // The catch at the end swallows every exception, so a caller can't tell a failed
            // lookup from an unknown key, and any assignment made before the throw stays in place.
            try
            {
                // A null container, or a null or empty key, makes the call do nothing; a key made
                // only of spaces passes this check and is trimmed to an empty string before the
                // lookup.
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // The entry is looked up for this market; a null result means the key is
                    // unknown there, and then nothing on the container changes, not even
                    // colorExterior.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetExteriorColourByKey(market, key);
                    if (featureWrapper != null)
                    {
                        // IsMetallic picks the branch, so it must be set on the container before
                        // this call. For a metallic car the looked-up display name is not used for
                        // the text: an empty colorExterior becomes "Metallic", and an existing
                        // value such as "Blau" becomes "Blau-metallic". The entry itself is still
                        // filed below.
                        if (carContainer.IsMetallic)
                        {
                            carContainer.colorExterior = string.IsNullOrEmpty(carContainer.colorExterior)
                                ? "Metallic"
                                : carContainer.colorExterior + "-metallic";
                        }
                        else
                        {
                            // For a non-metallic car any earlier colorExterior is replaced by the
                            // entry's display name.
                            carContainer.colorExterior = featureWrapper.DisplayName;
                        }
                        // Unlike most other setters, the list is fetched and created under the
                        // fixed ExteriorColors category, not under the category the entry reports
                        // about itself.
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(MobileLookupEnum.ExteriorColors,
                            out tmpFeatureWrappersList))
                        {
                            // Contains uses FeatureWrapper's equality, so an entry filed twice,
                            // for example by two calls with the same key, stays in the list once;
                            // an existing list is extended, never replaced.
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            // Creating the list on first use is what lets the TryGetValue branch
                            // above find it on later calls for the same category.
                            carContainer.Features.Add(MobileLookupEnum.ExteriorColors,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the equipment.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The Car Container.</param>
        /// <param name="key">The key.</param>
        public static List<string> SetEquipment(VehicleMarket market, CarContainer carContainer, string key)
        {
            // Keys that the market-specific lookup could not resolve, in input order; for markets
            // other than Autoscout24 this list is what the caller gets back.
            List<string> listKeysWhichNotAreReferenced = new List<string>();
            // Keys still unresolved on Autoscout24 after the extended lookup. This list is
            // returned on the Autoscout24 path, when every key resolved, and after any exception.
            List<string> listKeysWhichHaveEquipmentOrSafetyEntity = new List<string>();
            // The returned list is never null; at worst it is empty.
            try
            {
                // With a null container or an empty key no key is processed, both lists stay
                // empty, and the method returns an empty list.
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    // The split on commas drops empty pieces but does not trim, so "12,,34" gives
                    // "12" and "34", while "12, 34" hands " 34" to the lookup with its leading
                    // space.
                    var keys = key.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < keys.Length; i++)
                    {
                        // Walking by index keeps the input order, which is the order in which
                        // unknown keys are later reported.
                        var keyTemp = keys[i];

                        // Each key gets its own lookup, and the filing category comes from the
                        // found entry, so one call can fill several Features lists at once.
                        var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().
                            GetFeatureByKey(market, keyTemp);
                        if (featureWrapper != null)
                        {
                            List<FeatureWrapper> tmpFeatureWrappersList;
                            // Same file-once rule as the single-key setters: append to the
                            // existing list for the entry's category unless it is already there,
                            // otherwise start a new list.
                            if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                                out tmpFeatureWrappersList))
                            {
                                if (!tmpFeatureWrappersList.Contains(featureWrapper))
                                {
                                    tmpFeatureWrappersList.Add(featureWrapper);
                                }
                            }
                            else
                            {
                                carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                    new List<FeatureWrapper>() { featureWrapper });
                            }
                        }
                        else
                        {
                            // A miss is not an error here; the key is kept for the second pass or
                            // for the return value.
                            listKeysWhichNotAreReferenced.Add(keyTemp);
                        }
                    }
                }

                // Second pass, on Autoscout24 only: each key the first lookup missed is tried
                // against the extended Autoscout24 set, whose lookup takes no market argument.
                // Example: keys A,B,C where only A is found first and B is found here returns [C];
                // on any other market the same input returns [B,C] and no second lookup happens.
                if (market.Equals(VehicleMarket.Autoscout24) && listKeysWhichNotAreReferenced.Count > 0)
                {
                    foreach (var notReferencedEquipmentKeyItem in listKeysWhichNotAreReferenced)
                    {
                        var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().
                            GetOnlyAs24FeaturesExtendedByKey(notReferencedEquipmentKeyItem);

                        // Entries found by the extended lookup are filed exactly like first-pass
                        // entries, under their own category and at most once.
                        if (featureWrapper != null)
                        {
                            List<FeatureWrapper> tmpFeatureWrappersList;
                            if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                                out tmpFeatureWrappersList))
                            {
                                if (!tmpFeatureWrappersList.Contains(featureWrapper))
                                {
                                    tmpFeatureWrappersList.Add(featureWrapper);
                                }
                            }
                            else
                            {
                                carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                    new List<FeatureWrapper>() { featureWrapper });
                            }
                        }
                        else
                        {
                            // Only keys missed by both lookups end up here and are handed back to
                            // the caller.
                            listKeysWhichHaveEquipmentOrSafetyEntity.Add(notReferencedEquipmentKeyItem);
                        }
                    }
                }
                else if (!market.Equals(VehicleMarket.Autoscout24) && listKeysWhichNotAreReferenced.Count > 0)
                {
                    // For other markets the method stops here and returns the raw unresolved keys;
                    // entries for the resolved keys are already filed on the container.
                    return listKeysWhichNotAreReferenced;
                }
            }
            catch (Exception) { }
            // Reached on Autoscout24, when every key resolved, or after a swallowed exception. In
            // the last case, entries filed before the failure stay on the container and the
            // returned list may be partial.
            return listKeysWhichHaveEquipmentOrSafetyEntity;
        }

        /// <summary>
        /// Sets the fuel.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetFuel(VehicleMarket market,
            CarContainer carContainer, string key)
        {
            // Same guard-and-swallow shape as SetExteriorColour; a failure leaves Fuel and
            // Features as they were after the last completed step.
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // The trimmed key is looked up as a fuel entry for the market; an unknown key
                    // leaves Fuel as it was rather than clearing it.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetFuelByKey(market, key);
                    if (featureWrapper != null)
                    {
                        // Fuel holds only the display text, while the entry itself is kept in
                        // Features for later use.
                        carContainer.Fuel = featureWrapper.DisplayName;
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        // Filed under the category the entry reports, with the same once-only rule
                        // as the other setters.
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the category: the key stays the original key and, where the lookup knows it for
        /// the vehicle's class on the market, the category is shown by its display name.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetCategory(VehicleMarket market,
            CarContainer carContainer, string key)
        {
            // Unlike the other setters this one files nothing in Features; it fills three category
            // fields on the container instead.
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    // Category starts as the raw, untrimmed key, so it still holds a value when
                    // the lookup misses.
                    carContainer.Category = key;
                    // The original key is kept separately because Category may be overwritten with
                    // a display name just below.
                    carContainer.CategoryOriginalKey = key;
                    // The lookup uses carContainer.Class as well as the key and market, so Class
                    // must be set before this call. The result is stored even when null, which
                    // clears any wrapper left by an earlier call.
                    carContainer.CategoryFeatureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetCategoryByKey(carContainer.Class, key, market);
                    // Example: key "K" with a matching entry named "N" leaves Category "N" and
                    // CategoryOriginalKey "K"; with no match both fields hold "K".
                    if (carContainer.CategoryFeatureWrapper != null)
                        carContainer.Category = carContainer.CategoryFeatureWrapper.DisplayName;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the gear.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetGear(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    // Keys with surrounding spaces, such as " 1 ", are trimmed to "1" before the
                    // gear lookup.
                    key = key.Trim();
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetGearByKey(market, key);
                    if (featureWrapper != null)
                    {
                        // Gear is overwritten only on a hit; a miss keeps whatever value was there
                        // before.
                        carContainer.Gear = featureWrapper.DisplayName;
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        // Filing step shared with the other setters; a duplicate entry is not
                        // added a second time.
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the emission class. (Schadstoff)
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetEmissionClass(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // A miss for the trimmed key leaves both schadstoff and Features untouched.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetEmmisionClassByKey(market, key);
                    if (featureWrapper != null)
                    {
                        // schadstoff receives the display name, and the entry is then filed under
                        // its own category as in the other setters.
                        carContainer.schadstoff = featureWrapper.DisplayName;
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the Envi Sticker (Umweltplakette).
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetEnviSticker(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // A hit sets umweltplakette to the entry's display name; a miss changes
                    // nothing.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetEnviStickerByKey(market, key);
                    if (featureWrapper != null)
                    {
                        carContainer.umweltplakette = featureWrapper.DisplayName;
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        // If the Features dictionary itself is null, TryGetValue throws, the catch
                        // below hides it, and umweltplakette has already been set by then.
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the door count.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetDoorCount(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // This lookup takes only the trimmed key, so the market argument has no effect
                    // on the result here.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetDoorCountByKeyOrValue(key);
                    if (featureWrapper != null)
                    {
                        // No scalar field is set; the door count is recorded only as an entry in
                        // Features.
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the Climate (Klima).
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetClimatisation(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // klima is set below only when this lookup finds an entry for the market.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetClimatisationByKey(market, key);
                    if (featureWrapper != null)
                    {
                        carContainer.klima = featureWrapper.DisplayName;
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        // When two different keys resolve to entries of the same category, both
                        // stay in that category's list, while klima keeps only the latest display
                        // name.
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the airbags.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetAirbags(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // This method sets no scalar field; a hit only adds the entry to Features.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetAirbagByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the hydraulic installation.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetHydraulicInstallation(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // As with SetAirbags, a hit only adds the entry to Features under the category
                    // it reports.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetHydraulicInstallationByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the parking assistant.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetParkingAssistant(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // The method takes one key, so several parking assists reach the same category
                    // list through one call per key, each entry kept once.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetParkingAssistsByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the speed controls.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetSpeedControls(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // A miss for the trimmed key is silent; the caller gets no signal that the key
                    // was unknown.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetSpeedControlByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the radio.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="keystring">The comma separated keys.</param>
        public static void SetRadio(VehicleMarket market, CarContainer carContainer, string keystring)
        {
            try
            {
                // Takes several radio keys in one comma-separated string, unlike the neighbouring
                // single-key setters.
                if (carContainer != null && !string.IsNullOrEmpty(keystring))
                {
                    // The split keeps empty pieces and does not trim, so "1,,2" sends an empty key
                    // to the lookup and "1, 2" sends " 2"; whether those match depends on the
                    // lookup.
                    var keyArray = keystring.Split(new char[] { ',' }).ToList();
                    foreach (var key in keyArray)
                    {
                        // Each piece is looked up on its own and a miss moves on to the next
                        // piece, with no list of unresolved keys as in SetEquipment; an exception
                        // in one lookup ends the loop and later pieces are skipped.
                        var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetRadioTypeByKey(market, key);
                        if (featureWrapper != null)
                        {
                            List<FeatureWrapper> tmpFeatureWrappersList;
                            // Found entries are filed under their own category, each at most once.
                            if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                                out tmpFeatureWrappersList))
                            {
                                if (!tmpFeatureWrappersList.Contains(featureWrapper))
                                {
                                    tmpFeatureWrappersList.Add(featureWrapper);
                                }
                            }
                            else
                            {
                                carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                    new List<FeatureWrapper>() { featureWrapper });
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the daytime running lamps.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetDaytimeRunningLamps(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // Lookup for the market and the trimmed key; a miss leaves Features unchanged.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetDayTimeRunningLampByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        // The existing list is found by the entry's own category, but a new list
                        // is created under the fixed DaytimeRunningLamps category; the two agree
                        // when the entry reports that category.
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(MobileLookupEnum.DaytimeRunningLamps,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the sliding door.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetSlidingDoor(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // A hit is only filed in Features; this method sets no scalar field.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetSlidingDoorByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the head light type.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetHeadlightType(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // A second headlight key whose entry reports the same category adds a second
                    // entry rather than replacing the first.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetHeadLightTypeByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the bending light types.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetBendingLightTypes(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // Bending-light entries are filed just like headlight entries: by their own
                    // category and once each.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetBendingLightTypeByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the trailer couling type.
        /// </summary>
        /// <param name="market">Mobile.de or Autoscout</param>
        /// <param name="carContainer">The Car container.</param>
        /// <param name="key">The Mobile.de key</param>
        public static void SetTrailerCoulingType(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // The market argument is passed to the lookup, so the same key is resolved
                    // against that market's coupling entries.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetCouplingTypeByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the breakdown service.
        /// </summary>
        /// <param name="market">The market.</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetBreakdownService(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // Breakdown-service lookup for the trimmed key; only Features changes on a
                    // hit.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetBreakDownServiceByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the battery.
        /// </summary>
        /// <param name="market">Mobile.de or Autoscout</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetBattery(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // Battery entries follow the same path: trimmed key, market lookup, file once
                    // under the entry's category.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetBatteryByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the interior.
        /// </summary>
        /// <param name="market">Mobile.de or Autoscout</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetInterior(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // A miss for the interior key leaves the container unchanged, and no error
                    // reaches the caller.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetInteriorByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the driving cabs.
        /// </summary>
        /// <param name="market">Mobile.de or Autoscout</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetDrivingCabs(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // Driving-cab entries set no scalar field; they exist on the container only
                    // inside Features.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetDrivingCabByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the driving modes.
        /// </summary>
        /// <param name="market">Mobile.de or Autoscout</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetDrivingModes(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetDrivingModebyKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        // As in SetDaytimeRunningLamps, an existing list is found by the entry's
                        // category, while a new one is created under the fixed DrivingMode
                        // category.
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(MobileLookupEnum.DrivingMode,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the wheel formula.
        /// </summary>
        /// <param name="market">Mobile.de or Autoscout</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetWheelFormula(VehicleMarket market, CarContainer carContainer, string key)
        {
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // Wheel-formula lookup for the market; a hit is filed once under its own
                    // category.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetWheelFormulaByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(featureWrapper.MobileLookupEnum,
                                new List<FeatureWrapper>() { featureWrapper });
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the conditions.
        /// </summary>
        /// <param name="market">Mobile.de or Autoscout</param>
        /// <param name="carContainer">The car container.</param>
        /// <param name="key">The key.</param>
        public static void SetConditions(VehicleMarket market, CarContainer carContainer, string key)
        {
            // Files a condition entry, then tidies the Conditions list so that general and more
            // specific condition entries do not stay together, and may set ConditionUsage.
            try
            {
                if (carContainer != null && !string.IsNullOrEmpty(key))
                {
                    key = key.Trim();
                    // The tidying below runs even when this lookup returns null, so a call with an
                    // unknown key still cleans up entries filed earlier.
                    var featureWrapper = LibDataCenter.Instance.InstanceFeatureLookUp().GetCondtionByKey(market, key);
                    if (featureWrapper != null)
                    {
                        List<FeatureWrapper> tmpFeatureWrappersList;
                        // The first choice is an existing list for the entry's own category.
                        if (carContainer.Features.TryGetValue(featureWrapper.MobileLookupEnum,
                            out tmpFeatureWrappersList))
                        {
                            if (!tmpFeatureWrappersList.Contains(featureWrapper))
                            {
                                tmpFeatureWrappersList.Add(featureWrapper);
                            }
                        }
                        else
                        {
                            // With no list for its own category yet, the entry goes into the
                            // Conditions list, created if needed. So entries of other categories,
                            // such as Usages, can share the Conditions list, which is how the
                            // Usages filter below can find any.
                            List<FeatureWrapper> tmpFeatureWrappersList2;
                            if (carContainer.Features.TryGetValue(MobileLookupEnum.Conditions,
                                out tmpFeatureWrappersList2))
                            {
                                if (!tmpFeatureWrappersList2.Contains(featureWrapper))
                                {
                                    tmpFeatureWrappersList2.Add(featureWrapper);
                                }
                            }
                            else
                            {
                                carContainer.Features.Add(MobileLookupEnum.Conditions,
                                    new List<FeatureWrapper>() { featureWrapper });
                            }
                        }
                    }

                    // The tidying works on the list object stored in Features, so the Remove calls
                    // below change the container's data directly.
                    if (carContainer.Features.TryGetValue(MobileLookupEnum.Conditions,
                                out List<FeatureWrapper> featureWrapperList))
                    {
                        // Entries are matched by display name; each variable holds the first match
                        // or null.
                        var tmpNeufahrzeug = featureWrapperList.FirstOrDefault(x => x.DisplayName.Equals("Neufahrzeug"));
                        var tmpGebrauchtfahrzeug = featureWrapperList.FirstOrDefault(x => x.DisplayName.Equals("Gebrauchtfahrzeug"));
                        var tmpJw = featureWrapperList.FirstOrDefault(x => x.DisplayName.Equals("Jahreswagen"));
                        var tmpOldtimer = featureWrapperList.FirstOrDefault(x => x.DisplayName.Equals("Oldtimer"));
                        var tmpVorfuhrfahrzeug = featureWrapperList.FirstOrDefault(x => x.DisplayName.Equals("Vorführfahrzeug"));
                        var tmpTageszulassung = featureWrapperList.FirstOrDefault(x => x.DisplayName.Equals("Tageszulassung"));

                        // If any of the four more specific names is present, the general
                        // "Neufahrzeug" and "Gebrauchtfahrzeug" entries are dropped. Example: a
                        // list of Gebrauchtfahrzeug and Tageszulassung loses Gebrauchtfahrzeug and
                        // keeps one entry.
                        if (tmpJw != null ||
                            tmpOldtimer != null ||
                            tmpVorfuhrfahrzeug != null ||
                            tmpTageszulassung != null)
                        {
                            if (tmpNeufahrzeug != null)
                            {
                                featureWrapperList.Remove(tmpNeufahrzeug);
                            }
                            if (tmpGebrauchtfahrzeug != null)
                            {
                                featureWrapperList.Remove(tmpGebrauchtfahrzeug);
                            }
                        }

                        // ConditionUsage is set only when at least two entries remain after the
                        // removal; with one or none it keeps its earlier value, so in the example
                        // above it is not touched.
                        if (featureWrapperList.Count >= 2)
                        {
                            // Entries are split by the category each one reports; both queries are
                            // lazy and re-read the list on each Count or First.
                            var tmpParsedCondition = featureWrapperList.Where(x => x.MobileLookupEnum.
                                Equals(MobileLookupEnum.Conditions));
                            var tmpParsedUsage = featureWrapperList.Where(x => x.MobileLookupEnum.
                                Equals(MobileLookupEnum.Usages));
                            // A Usages entry wins over a Conditions entry. Example: entries A
                            // reported as Conditions and B reported as Usages set ConditionUsage
                            // to B's display name.
                            if (tmpParsedUsage != null && tmpParsedUsage.Count() >= 1)
                            {
                                carContainer.ConditionUsage = tmpParsedUsage.First().DisplayName;
                                featureWrapperList = new List<FeatureWrapper>() { tmpParsedUsage.First() };
                            }
                            else if (tmpParsedCondition != null && tmpParsedCondition.Count() >= 1)
                            {
                                // Without any Usages entry, the first Conditions entry supplies
                                // ConditionUsage; if neither category is present, nothing is set.
                                carContainer.ConditionUsage = tmpParsedCondition.First().DisplayName;
                                featureWrapperList = new List<FeatureWrapper>() { tmpParsedCondition.First() };
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
