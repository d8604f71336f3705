/*
 * Wraps a merged lookup make for display in a filter input. The constructor reads the make's model
 * groups, models, sub-makes and no-model entries once. It counts models and gathers vehicle
 * classes per market from the models and no-model entries. From these it builds the display text
 * and tooltip.
 */
using Carbon.Configs;
using Carbon.Enums;
using Carbon.Helpers;
using MergedLookupLibrary.DataModels;
using MobileLookupData.Enums;
using System.Collections.Generic;

namespace Carbon.WPF_FilterInput.ViewModels
{
    public class MakeViewModel
    {
        /// <summary>
        /// A market only gets an entry when at least one of its classes is not Default. Classes are
        /// added once per entry without checking, so a list can hold the same class more than once.
        /// </summary>
        public Dictionary<VehicleMarket, List<VehicleClasses>> SupportedVehicleClasses { get; private set; } = new Dictionary<VehicleMarket, List<VehicleClasses>>();

        public MakeViewModel(MergedLookupLibrary.DataModels.Make dataModel)
        {
            List<VehicleClasses> supportedVehicleClassesMMe = new List<VehicleClasses>();
            List<VehicleClasses> supportedVehicleClassesAs = new List<VehicleClasses>();

            // Sums the sub-model counts of model groups and models, plus the number of makes;
            // no-model entries add nothing. For example, groups with 3 and 2 models, one model
            // with 4 sub-models and 1 make give 10.
            int modelCount = 0;
            DataModel = dataModel;

            var modelGroups = dataModel.GetModelGroup();
            var models = dataModel.GetModels();
            var makes = dataModel.GetMakes();
            var noModels = dataModel.GetNoModels();

            if (modelGroups != null)
            {
                foreach (var modelGroup in modelGroups)
                {
                    var list = modelGroup.GetModels();
                    if (list != null)
                        modelCount += list.Count;
                }
            }
            
            if (models != null)
            {
                foreach (var model in models)
                {
                    VehicleClasses mmlClass = Carbon.Enums.EnumConverter.ToVehicleClass(model.MMesaKey);
                    VehicleClasses asClass = Carbon.Enums.EnumConverter.ToVehicleClass(model.AsApiKey);

                    // Default is skipped, so a key that converts to Default adds no class for that
                    // market.
                    if (!mmlClass.Equals(VehicleClasses.Default))
                        supportedVehicleClassesMMe.Add(mmlClass);

                    if(!asClass.Equals(VehicleClasses.Default))
                        supportedVehicleClassesAs.Add(asClass);

                    var list = model.GetModels();
                    if (list != null)
                        modelCount += list.Count;
                }
            }

            if(makes != null)
            {
                modelCount += makes.Count;
            }

            if (noModels != null)
            {
                foreach (var no in noModels)
                {
                    VehicleClasses mmlClass = Carbon.Enums.EnumConverter.ToVehicleClass(no.MMesaKey);
                    VehicleClasses asClass = Carbon.Enums.EnumConverter.ToVehicleClass(no.AsApiKey);

                    if (!mmlClass.Equals(VehicleClasses.Default))
                        supportedVehicleClassesMMe.Add(mmlClass);

                    if (!asClass.Equals(VehicleClasses.Default))
                        supportedVehicleClassesAs.Add(asClass);
                }
            }

            if (supportedVehicleClassesMMe.Count >= 1)
                SupportedVehicleClasses.Add(VehicleMarket.Mobile, supportedVehicleClassesMMe);

            if (supportedVehicleClassesAs.Count >= 1)
                SupportedVehicleClasses.Add(VehicleMarket.Autoscout24, supportedVehicleClassesAs);

            // In debug builds the count is appended, for example "X (Modelle: 10)".
            if (AppsConfig.IsDebugBuild)
                DisplayValue = string.Format("{0} (Modelle: {1})", dataModel.DisplayValue, modelCount);
            else
                DisplayValue = dataModel.DisplayValue;

            // Must run after DisplayValue and SupportedVehicleClasses are filled, since the
            // tooltip is built from both.
            ToolTip = DisplayHelper.GetTooltip(DisplayValue, SupportedVehicleClasses, null);
        }

        public MergedLookupLibrary.DataModels.Make DataModel { get; private set; }
        public string ToolTip { get; set; }
        public string DisplayValue { get; set; }
    }
}
