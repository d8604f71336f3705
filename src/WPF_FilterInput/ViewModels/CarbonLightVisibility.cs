/*
 * Lazily created singleton that supplies a Visibility for UI bound to it. On first access it reads
 * AppsConfig.ApplicationState and fixes the value for the rest of the process, so later changes to
 * that state are not reflected.
 */
using Carbon.Configs;
using Carbon.Enums;
using System.Windows;

namespace Carbon.WPF_FilterInput.ViewModels
{
    public sealed class CarbonLightVisibility
    {
        /// <summary>
        /// Stays null until Instance is first read, and is assigned only there.
        /// </summary>
        private static CarbonLightVisibility instance = null;

        private CarbonLightVisibility(Visibility visible)
        {
            CarbonLiteVisibleState = visible;            
        }
        
        public Visibility CarbonLiteVisibleState { get; private set; }

        public static CarbonLightVisibility Instance
        {
            get
            {
                if (instance == null)
                {
                    ProductEnum state = AppsConfig.ApplicationState;
                    
                    // Carbon_Lite yields Collapsed. Carbon and any other state yield Visible, so
                    // only the lite product hides the bound elements.
                    switch (state)
                    {
                        case ProductEnum.Carbon:
                            instance = new CarbonLightVisibility(Visibility.Visible);
                            break;
                        case ProductEnum.Carbon_Lite:
                            instance = new CarbonLightVisibility(Visibility.Collapsed);
                            break;   
                        default:
                            instance = new CarbonLightVisibility(Visibility.Visible);
                            break;
                    }                    
                }

                return instance;
            }
        }
    }
}
