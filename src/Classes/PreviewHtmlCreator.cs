/*
 * Builds the HTML for a vehicle details view by loading an HTML template resource and replacing
 * placeholder comments such as <!--Price--> with HTML-encoded values from a CarContainer.
 * CreatePreviewForCarContainer stores the filter and market in fields, picks the template and
 * passes it to UpdatePreviewForCarContainer. That method calls helpers for the price rating,
 * phones, fax, features, description, pictures and seller data one after another, each taking and
 * returning the whole template string. Optional sections sit between start and end marker comments
 * and are either cut out with RemoveBlock or kept by deleting only the markers. Free-text search
 * terms and seller filter values are highlighted by wrapping matches in the MARK_TEXT span
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Media;
using Carbon.Enums;
using MobileLookupData.Enums;
using Carbon.DataModel;
using Carbon.Helpers;
using Carbon.Configs;
using Point = System.Windows.Point;


namespace Carbon.Classes
{
	/// <summary>
	/// This class manages the Details page for cars.
	/// </summary>
	public class PreviewHtmlCreator
	{
		/// <summary>
		/// Every hit highlighted by MarkKeywordsInHtml or MarkKeywordInHtml is wrapped between this
		/// opening tag and MARK_TEXT_END.
		/// </summary>
		private const string MARK_TEXT_START = "<span class=\"freetext\">";
		private const string MARK_TEXT_END = "</span>";
		/// <summary>
		/// Split character for the telefon field. Splitting drops the plus sign, so
		/// GetSplitedPhoneNumbers puts it back on each part.
		/// </summary>
		private const string PHONE_SPLITTER = "+";
		/// <summary>
		/// Built once in the constructor. AddPicturesOrPlaceholder also searches the template for
		/// this exact string to strip it, so that search only works if the template holds the
		/// placeholder in exactly this form.
		/// </summary>
		private readonly string placeHolderImageHtml;
		/// <summary>
		/// Overlay images are converted to PNG data strings once per instance.
		/// AddPicturesOrPlaceholder places at most one of them for each preview.
		/// </summary>
		private readonly string newAdvertiseImageHtml;
		private readonly string reloadVehicleImageHtml;
		private readonly string BCAVehicleImageHtml;

		/// <summary>
		/// we need this information for the BCA specialities
		/// </summary>
		private VehicleMarket market;

		/// <summary>
		/// The features that should be set in the preview.
		/// </summary>
		private List<MobileLookupEnum> featuresToGet = new List<MobileLookupEnum>()
			{
				MobileLookupEnum.Airbags,
				MobileLookupEnum.Batteries,
				MobileLookupEnum.BendingLightsTypes,
				MobileLookupEnum.BreakdownServices,
				MobileLookupEnum.Climatisations,
				MobileLookupEnum.DaytimeRunningLamps,
				MobileLookupEnum.Doorcounts,
				MobileLookupEnum.DrivingCabs,
				MobileLookupEnum.EmissionClasses,
				MobileLookupEnum.EmissionStickers,
				MobileLookupEnum.ExteriorColors,
				MobileLookupEnum.Features,
				MobileLookupEnum.Gears,
				MobileLookupEnum.HeadlightTypes,
				MobileLookupEnum.HydraulicInstallations,
				MobileLookupEnum.InteriorTypes,
				MobileLookupEnum.ParkingAssistants,
				MobileLookupEnum.RadioTypes,
				MobileLookupEnum.SlidingDoorTypes,
				MobileLookupEnum.SpeedControls,
				MobileLookupEnum.TrailerCouplingTypes,
				MobileLookupEnum.WheelFormulas
			};


		/// <summary>
		/// The constructor.
		/// </summary>
		public PreviewHtmlCreator()
		{
			// The placeholder data string goes into src unquoted. This exact markup is what later
			// Replace calls put in and take out.
			string placeHolderImageBase64 = Helper.GetPlaceholderImageString();
			placeHolderImageHtml = "<img src=" + placeHolderImageBase64 + " >";
			// Each overlay becomes an img tag with class overlayPicture through BuildOverlayImage.
			newAdvertiseImageHtml = BuildOverlayImage(Helper.BitmapToDatastring(AppsImages.NewAdvertise, "image/png"));
			reloadVehicleImageHtml = BuildOverlayImage(Helper.BitmapToDatastring(AppsImages.ReloadVehicle, "image/png"));
			BCAVehicleImageHtml = BuildOverlayImage(Helper.BitmapToDatastring(AppsImages.BCAVehicle, "image/png"));
		}


		/// <summary>
		/// The filterContainer to get all settings from the Search-Filter options
		/// </summary>
		private FilterContainer filterContainer { get; set; }

		/// <summary>
		/// This method creates the preview for the car container
		/// </summary>
		/// <param name="car">The Cars to build the Preview for</param>
		/// <param name="filterContainer">The filter to also create a "mark" the freetext of the filters in the detailsview</param>
		/// <returns>A preview template with correct set vars</returns>
		public string CreatePreviewForCarContainer(CarContainer car, FilterContainer filterContainer)
		{
			// Both fields must be set before the update runs, because GetFreeTextKeyWords and the
			// seller marking read filterContainer. A null filter yields no keywords and no seller
			// marks.
			this.filterContainer = filterContainer;
			this.market = car.Market;

			// The template is picked fresh on every call, so each preview starts from unfilled
			// placeholders.
			string template = GetHtmlTemplate();

			// Passing false means that, for a VehicleMarket.Autoscout24 vehicle without phone
			// numbers, the phone placeholder and Phone2 block are left unfilled.
			return UpdatePreviewForCarContainer(car, template, false);
		}


		/// <summary>
		/// Fills the template with all the vehicle data.
		/// If "update" is set, the phone placeholder is also filled for Autoscout24 vehicles without phone numbers.
		/// </summary>
		/// <param name="carContainer"></param>
		/// <param name="template"></param>
		/// <param name="update"></param>
		/// <returns></returns>
		private string UpdatePreviewForCarContainer(CarContainer carContainer, string template, bool update)
		{
			// Fetched once per call. The list is empty, never null, when there is no filter or it
			// has no items, and then no keyword marking happens.
			List<string> freeTextKeyWords = new List<string>();
			freeTextKeyWords = GetFreeTextKeyWords();

			// String.Replace swaps every occurrence and ignores a placeholder that is absent.
			// Placeholders no branch fills stay as HTML comments and render nothing.
			template = template.Replace("<!--Price-->", FormatHelper.GetNumberWithUnitForPrice(carContainer.Price, "€", carContainer.Market == VehicleMarket.BCA));
			template = template.Replace("<!-- ConditionUsage -->", WebUtility.HtmlEncode(carContainer.ConditionUsage));
			template = template.Replace("<!--Vatable-->", WebUtility.HtmlEncode(carContainer.mwst));
			template = template.Replace("<!--Category-->", WebUtility.HtmlEncode(carContainer.Category));
			
			string fuels = "";

			// A rating is shown only when both rating objects exist. Otherwise the visibility
			// placeholder is set to none.
			if (carContainer.AdVehiclePriceRating != null && carContainer.AdVehiclePriceRating.PriceRating != null)
			{
				template = GeneratePriceRatingImage(template, carContainer);
			}
			else
			{
				template = template.Replace("<!--PricaRatingVisibility-->", "none");
			}

			// Each fuel name is encoded and followed by ", ".
			if (carContainer.Features.ContainsKey(MobileLookupEnum.Fuels))
			{
				foreach (Features.DataModels.FeatureWrapper fuel in carContainer.Features[MobileLookupEnum.Fuels])
				{ 
					 fuels += WebUtility.HtmlEncode(fuel.DisplayName) + ", ";
				}
			}

			// Trailing space is trimmed before the trailing comma. Example: "Diesel, Elektro, "
			// becomes "Diesel, Elektro,", then "Diesel, Elektro". In the other order the comma
			// would stay.
			fuels = fuels.TrimEnd(' ').TrimEnd(',');

			template = template.Replace("<!--Fuel-->", fuels);
			
			// Power gets a kW unit and mileage gets km, both through
			// FormatHelper.GetNumberWithUnit.
			template = template.Replace("<!--Power-->", FormatHelper.GetNumberWithUnit(carContainer.Power, "kW"));

			List<Features.DataModels.FeatureWrapper> gears;
			// Only the first gear entry is used. If it is missing or its name is empty, the Gear
			// placeholder stays in place. The emission sticker, door count and climatisation steps
			// follow the same rule.
			if (carContainer.Features.TryGetValue(MobileLookupEnum.Gears, out gears))
			{
				Features.DataModels.FeatureWrapper featureWrapper = gears.FirstOrDefault();
				if (featureWrapper != null && !String.IsNullOrEmpty(featureWrapper.DisplayName))
				{
					template = template.Replace("<!--Gear-->", WebUtility.HtmlEncode(featureWrapper.DisplayName));
				}
			}

			template = template.Replace("<!--Color-->", WebUtility.HtmlEncode(carContainer.colorExterior));
			template = template.Replace("<!--FirstRegistration-->", WebUtility.HtmlEncode(carContainer.FirstRegistration));
			template = template.Replace("<!--Mileage-->", FormatHelper.GetNumberWithUnit(carContainer.Mileage, "km"));

			List<Features.DataModels.FeatureWrapper> emissionClasses;
			// The first emission class feature takes the tag when it has a name. The later Replace only
			// fills the tag when it is still there, so schadstoff is the fallback value.
			if (carContainer.Features.TryGetValue(MobileLookupEnum.EmissionClasses, out emissionClasses))
			{
				Features.DataModels.FeatureWrapper featureWrapper = emissionClasses.FirstOrDefault();
				if (featureWrapper != null && !String.IsNullOrEmpty(featureWrapper.DisplayName))
				{
					template = template.Replace("<!--EmissionClass-->", WebUtility.HtmlEncode(featureWrapper.DisplayName));
				}
			}

			template = template.Replace("<!--EmissionClass-->", WebUtility.HtmlEncode(carContainer.schadstoff));

			List<Features.DataModels.FeatureWrapper> emissionStickers;
			if (carContainer.Features.TryGetValue(MobileLookupEnum.EmissionStickers, out emissionStickers))
			{
				Features.DataModels.FeatureWrapper featureWrapper = emissionStickers.FirstOrDefault();
				if (featureWrapper != null && !String.IsNullOrEmpty(featureWrapper.DisplayName))
				{
					template = template.Replace("<!--EmissionSticker-->", WebUtility.HtmlEncode(featureWrapper.DisplayName));
				}
			}

			List<Features.DataModels.FeatureWrapper> doorcounts;
			if (carContainer.Features.TryGetValue(MobileLookupEnum.Doorcounts, out doorcounts))
			{
				Features.DataModels.FeatureWrapper featureWrapper = doorcounts.FirstOrDefault();
				if (featureWrapper != null && !String.IsNullOrEmpty(featureWrapper.DisplayName))
				{
					template = template.Replace("<!--DoorCount-->", WebUtility.HtmlEncode(featureWrapper.DisplayName));
				}
			}

			// A seat count of zero or less gives an empty cell instead of "0".
			template = template.Replace("<!--SeatCount-->", carContainer.SeatCount > 0 ? carContainer.SeatCount.ToString() : "");

			List<Features.DataModels.FeatureWrapper> climatisations;
			if (carContainer.Features.TryGetValue(MobileLookupEnum.Climatisations, out climatisations))
			{
				Features.DataModels.FeatureWrapper featureWrapper = climatisations.FirstOrDefault();
				if (featureWrapper != null && !String.IsNullOrEmpty(featureWrapper.DisplayName))
				{
					template = template.Replace("<!--Clima-->", WebUtility.HtmlEncode(featureWrapper.DisplayName));
				}
			}

			template = template.Replace("<!--Marketname-->", carContainer.Market.GetString());
			template = template.Replace("<!--Distance-->", GetDistance(carContainer));
			template = template.Replace("<!--Highlights-->", carContainer.GetHighligthsHtmlText());

			// Cases: two numbers fill both slots and keep the Phone2 block by removing its
			// markers. One number with Called false removes the Phone2 block. One number with
			// Called true leaves the Phone2 placeholder and markers in place. No numbers writes
			// the fallback text unless update is false and the market is
			// VehicleMarket.Autoscout24.
			List<string> phones = GetPhonenumbers(carContainer);
			if (phones.Count > 0)
			{
				// Called adds the auto-dial suffix next to the first number.
				if (carContainer.Called)
				{
					template = template.Replace("<!--AutoCall-->", " (aut. Wahl)");
				}
				template = template.Replace("<!--Phone-->", phones[0]);

				if (phones.Count > 1)
				{
					template = template.Replace("<!--Phone2-->", phones[1]);
					template = RemovePhone2Tags(template);
				}
				else if (phones.Count == 1 && carContainer.Called == false) // remove Phone2 Block in H24...  H24 has max 1 Phone number and has no Phone2
				{

					template = RemovePhone2Block(template);
				}
			}
			else if (update || carContainer.Market != VehicleMarket.Autoscout24)
			{
				template = template.Replace("<!--Phone-->", "Keine Telefonnummer");
				template = RemovePhone2Block(template);
			}

			// A non-empty fax keeps its block by deleting only the markers. An empty fax cuts the
			// whole block out.
			if (!String.IsNullOrEmpty(carContainer.telefax))
			{
				template = template.Replace("<!--Fax-->", WebUtility.HtmlEncode(carContainer.telefax));
				template = RemoveFaxTags(template);
			}
			else
			{
				template = RemoveFaxBlock(template);
			}

			// These three are built as separate strings so keyword marking can run on them before
			// they go into the template.
			string features = GetFeatures(carContainer);
			string description = GetFreetextDescription(carContainer);
			string headline = WebUtility.HtmlEncode(carContainer.marke_modell);
			
			// The two config flags are independent. One marks the feature list; the other marks
			// the description and the headline.
			if (AppsConfig.MarkFeaturesInVehicleDetails && freeTextKeyWords.Any())
			{
				features = MarkKeywordsInHtml(features, freeTextKeyWords);
			}

			if (AppsConfig.MarkFreeTextSearchInVehicleDetails && freeTextKeyWords.Any())
			{
				description = MarkKeywordsInHtml(description, freeTextKeyWords);
				headline = MarkKeywordsInHtml(headline, freeTextKeyWords);
			}

			// In a debug build the features are an HTML table, so the surrounding span wrapper in
			// the template is replaced as well, not just the comment.
			if (AppsConfig.IsDebugBuild)
			{
				template = template.Replace("<span><!--Features--></span>", features);
			}
			else
			{
				template = template.Replace("<!--Features-->", features);
			}

			template = template.Replace("<!--Description-->", description);
			template = template.Replace("<!--Headline-->", headline);

			// This check searches for a substring and is tested before "gewerblich". The colour check below uses
			// exact equality, so "Privat" plus other text gets the private advert label but not
			// the private headline colour.
			if (carContainer.haendler_privat.Contains("Privat"))
			{
				template = template.Replace("<!--Adverttype-->", "Privatinserat von");
			}
			else if (carContainer.haendler_privat.Contains("gewerblich"))
			{
				template = template.Replace("<!--Adverttype-->", "Gewerbliches Inserat von");
			}
			else
			{
				template = template.Replace("<!--Adverttype-->", "Händlerinserat von");
			}
			// Besides the images, the gallery link text is set when pictures exist and the reload
			// text when none exist.
			template = AddPicturesOrPlaceholder(carContainer, template);
			if (carContainer.picturelist.Count > 0)
			{
				template = template.Replace("<!--PictureGallery-->", "Bildergalerie");
			}
			else
			{
				template = template.Replace("<!--ReloadPictures-->", "Bilder neu laden");
			}

			if (carContainer.haendler_privat == "Privat")
			{
				// The configured private-vehicle colour is converted to a hex string for the
				// headline background. All other adverts get white.
				string backgroundColor = Converter.ColorToHexString(AppsConfig.VehiclePrivateColor);
				template = template.Replace("<!--HeadlineColor-->", backgroundColor);
			}
			else
			{
				template = template.Replace("<!--HeadlineColor-->", "#ffffff");
			}
			string accidentLabel = AccidentTextConverter.GetText(carContainer);
			template = template.Replace("<!--Accident-->", accidentLabel);

			// sellerFilter is null when there is no filter container. MarkSellerInformations
			// handles that by skipping the filter-based marks.
			SellerFilter sellerFilter = filterContainer?.Seller;
			template = MarkSellerInformations(carContainer, sellerFilter, template);

			// The dealer homepage block is kept only for VehicleMarket.Mobile. Every other market
			// has it cut out.
			if (carContainer.Market != VehicleMarket.Mobile)
			{
				template = RemoveDealerHomepageBlock(template);
			}

			return template;
		}


		/// <summary>
		/// Generates and adds the PriceRating image to HTML
		/// </summary>
		/// <param name="htmlTemplate"></param>
		/// <param name="carContainer"></param>
		/// <returns></returns>
		private string GeneratePriceRatingImage(string htmlTemplate, CarContainer carContainer)
		{
			string htmlPriceRatingKey = "<!--PriceRating-->";
			string backgroundKey = "/*BACKGROUNDPRICERATING*/";
			string borderColorKey = "/*BORDERCOLORPRICARATING*/";
			string textColorKey = "/*PRICERATINGTEXTCOLOR*/";

			// Takes the first entry in FeatureOnMarkets whose value is VehicleMarket.Mobile, and
			// its key is the rating name. With no such entry the default pair has a null key, no
			// case matches, and the template comes back unchanged.
			var foundedKey = carContainer.AdVehiclePriceRating.PriceRating.FeatureOnMarkets.FirstOrDefault(x => x.Value.Equals(VehicleMarket.Mobile));
			string priceRatingName = foundedKey.Key;

			string backgroundPriceRating = string.Empty;
			string borderPriceRating = string.Empty;
			// Black is the default text colour. Only VERY_GOOD_PRICE switches it to White.
			string textColorPriceRating = "Black";

			// Each known rating name turns its background and border brush colours into CSS
			// strings. For example, R=0, G=128, B=0 gives "rgb(0,128,0)". An unknown name leaves
			// both strings empty.
			switch (priceRatingName)
			{
				case "VERY_GOOD_PRICE":
					Color colorBackground = AppsColors.VERY_GOOD_PRICE_BACKGROUND.Color;
					backgroundPriceRating = String.Format("rgb({0},{1},{2})", colorBackground.R, colorBackground.G, colorBackground.B);
					Color colorBorder = AppsColors.VERY_GOOD_PRICE_BORDER.Color;
					borderPriceRating = String.Format("rgb({0},{1},{2})", colorBorder.R, colorBorder.G, colorBorder.B);
					textColorPriceRating = "White";
					break;
				case "GOOD_PRICE":
					Color colorBackgroundGoodPrice = AppsColors.GOOD_PRICE_BACKGROUND.Color;
					backgroundPriceRating = String.Format("rgb({0},{1},{2})", colorBackgroundGoodPrice.R, colorBackgroundGoodPrice.G, colorBackgroundGoodPrice.B);
					Color colorBorderGoodPrice = AppsColors.GOOD_PRICE_BORDER.Color;
					borderPriceRating = String.Format("rgb({0},{1},{2})", colorBorderGoodPrice.R, colorBorderGoodPrice.G, colorBorderGoodPrice.B);
					break;
				case "REASONABLE_PRICE":
					Color colorBackgroundReasonablePrice = AppsColors.REASONABLE_PRICE_BACKGROUND.Color;
					backgroundPriceRating = String.Format("rgb({0},{1},{2})", colorBackgroundReasonablePrice.R, colorBackgroundReasonablePrice.G, colorBackgroundReasonablePrice.B);
					Color colorBorderReasonablePrice = AppsColors.REASONABLE_PRICE_BORDER.Color;
					borderPriceRating = String.Format("rgb({0},{1},{2})", colorBorderReasonablePrice.R, colorBorderReasonablePrice.G, colorBorderReasonablePrice.B);
					break;
				case "INCREASED_PRICE":
					Color colorBackgroundHighPrice = AppsColors.INCREASED_PRICE_BACKGROUND.Color;
					backgroundPriceRating = String.Format("rgb({0},{1},{2})", colorBackgroundHighPrice.R, colorBackgroundHighPrice.G, colorBackgroundHighPrice.B);
					Color colorBorderHighPrice = AppsColors.INCREASED_PRICE_BORDER.Color;
					borderPriceRating = String.Format("rgb({0},{1},{2})", colorBorderHighPrice.R, colorBorderHighPrice.G, colorBorderHighPrice.B);
					break;
				case "HIGH_PRICE":
					Color colorBackgroundVeryHighPrice = AppsColors.HIGH_PRICE_BACKGROUND.Color;
					backgroundPriceRating = String.Format("rgb({0},{1},{2})", colorBackgroundVeryHighPrice.R, colorBackgroundVeryHighPrice.G, colorBackgroundVeryHighPrice.B);
					Color colorBorderVeryHighPrice = AppsColors.HIGH_PRICE_BORDER.Color;
					borderPriceRating = String.Format("rgb({0},{1},{2})", colorBorderVeryHighPrice.R, colorBorderVeryHighPrice.G, colorBorderVeryHighPrice.B);
					break;
				case "NO_RATING":
					Color colorBackgroundNoRating = AppsColors.NO_RATING_BACKGROUND.Color;
					backgroundPriceRating = String.Format("rgb({0},{1},{2})", colorBackgroundNoRating.R, colorBackgroundNoRating.G, colorBackgroundNoRating.B);
					Color colorBorderNoRating = AppsColors.NO_RATING_BORDER.Color;
					borderPriceRating = String.Format("rgb({0},{1},{2})", colorBorderNoRating.R, colorBorderNoRating.G, colorBorderNoRating.B);
					break;
			}

			// The rating box uses the rating's own DisplayName. It is built here but is inserted
			// only when both colours were found.
			string htmlPriceRatingContent = "<div class=\"PriceRate\"><div class=\"PriceRateText\">" +
												WebUtility.HtmlEncode(carContainer.AdVehiclePriceRating.PriceRating.DisplayName) +
											"</div></div>";

			// Colours go into the CSS comment markers, and the row is made visible with table-row.
			// When a colour is missing the template is returned as it is, including its visibility
			// placeholder.
			if (!String.IsNullOrEmpty(backgroundPriceRating) && !String.IsNullOrEmpty(borderPriceRating))
			{
				htmlTemplate = htmlTemplate.Replace(backgroundKey, backgroundPriceRating);
				htmlTemplate = htmlTemplate.Replace(borderColorKey, borderPriceRating);
				htmlTemplate = htmlTemplate.Replace(textColorKey, textColorPriceRating);
				htmlTemplate = htmlTemplate.Replace("<!--PriceRatingVisibility-->", "table-row");
				return htmlTemplate.Replace(htmlPriceRatingKey, htmlPriceRatingContent);
			}

			return htmlTemplate;
		}


		/// <summary>
		/// get the freetext search keywords
		/// </summary>
		/// <returns></returns>
		private List<string> GetFreeTextKeyWords()
		{
			// Returns the Content of each filter item in list order. Empty or null contents are
			// passed through, and MarkKeywordsInHtml drops them.
			List<string> freeTextKeyWords = new List<string>();
			List<string> keywords = new List<string>();
			if (filterContainer != null && filterContainer.VolltextItemList != null && filterContainer.VolltextItemList.Count >= 1)
			{
				foreach (FullTextSearchItem fulltext in filterContainer.VolltextItemList)
				{
					keywords.Add(fulltext.Content);
				}
				return keywords;
			}
			return freeTextKeyWords;
		}

		/// <summary>
		/// Remove the Fax block.
		/// </summary>
		/// <param name="template">The string containing the template.</param>
		/// <returns>A string containing the template not containing the Fax block.</returns>
		private string RemoveFaxBlock(string template)
		{
			// Deletes the fax section, markers included, through RemoveBlock.
			return RemoveBlock(template, "<!--FaxBlockStart-->", "<!--FaxBlockEnd-->");
		}


		/// <summary>
		/// Keeps the fax section visible by deleting only its two markers.
		/// </summary>
		private string RemoveFaxTags(string template)
		{

			template = template.Replace("<!--FaxBlockStart-->", "");
			template = template.Replace("<!--FaxBlockEnd-->", "");
			return template;
		}


		/// <summary>
		/// Deletes the second-phone section, markers included.
		/// </summary>
		private string RemovePhone2Block(string template)
		{
			return RemoveBlock(template, "<!--Phone2BlockStart-->", "<!--Phone2BlockEnd-->");
		}


		/// <summary>
		/// Keeps the second-phone section by deleting only its markers, used when a second number
		/// was filled in.
		/// </summary>
		private string RemovePhone2Tags(string template)
		{
			template = template.Replace("<!--Phone2BlockStart-->", "");
			template = template.Replace("<!--Phone2BlockEnd-->", "");
			return template;
		}


		private string RemoveDealerHomepageBlock(string template)
		{
			// Cuts out the dealer homepage section, including both markers.
			return RemoveBlock(template, "<!--OpenDealerHomepageStart-->", "<!--OpenDealerHomepageEnd-->");
		}


		private string RemoveBlock(string template, string startstring, string endstring)
		{
			// If either marker is missing, the template is returned unchanged. Otherwise
			// everything from the first start marker to the end of the first end marker is
			// dropped. Example: "a<!--S-->b<!--E-->c" becomes "ac".
			if (template.Contains(startstring) && template.Contains(endstring))
			{
				string startTemplate = template.Substring(0, template.IndexOf(startstring, StringComparison.Ordinal));
				string endTemplate = template.Substring(template.IndexOf(endstring, StringComparison.Ordinal) + endstring.Length);

				template = startTemplate + endTemplate;
			}

			return template;
		}


		private string GetFeatures(CarContainer carContainer)
		{
			string featureString = "Keine Angaben";
			string header = string.Empty;
			string data = string.Empty;
			
			// A debug build shows every feature group as one table column, with the enum key as
			// header and the encoded names joined by </br>.
			if (AppsConfig.IsDebugBuild)
			{
				foreach (var feature in carContainer.Features)
				{
					header += string.Format("<th style=\"outline: thin solid\">{0}</th>", feature.Key);
					string imports = string.Empty;
					foreach (var feat in feature.Value)
						imports += WebUtility.HtmlEncode(feat.DisplayName) + "</br>";
					data += "<td style=\"outline: thin solid\">" + imports + "</td>";
				}
				featureString = "<table>" +
								"<thead>" +
								"<tr>" +
								header +
								"</tr>" +
								"</thead>" +
								"<tbody>" +
								"<tr style=\"outline: thin solid\">" +
								data +
								"</tr>" +
								"</tbody>" +
								"</table>";
			}
			else
			{
				// A release build keeps only the groups listed in featuresToGet. Fuels are not in
				// that list and are shown separately in the Fuel cell.
				List<string> allFeatures = new List<string>();
				Dictionary<MobileLookupEnum, List<Features.DataModels.FeatureWrapper>> featureGroups = new Dictionary<MobileLookupEnum, List<Features.DataModels.FeatureWrapper>>();

				// Features are collected in the order of featuresToGet. The Sort below then sorts the
				// names alphabetically, so the final text is ordered by name.
				foreach (var featureToGet in featuresToGet) // needed keep the order of the featuresToGet, because that is the order that they will displayed
				{
					// Features is keyed by MobileLookupEnum, so at most one pair matches each key.
					// featuresToGet holds no duplicates, so the Add below never meets an existing
					// key.
					foreach (var keyValuePair in carContainer.Features.Where(x => x.Key.Equals(featureToGet)).ToDictionary(t => t.Key, t => t.Value))
					{
						featureGroups.Add(keyValuePair.Key, keyValuePair.Value);
					}
				}

				foreach (var keyValuePair in featureGroups)
				{
					foreach (var featureWrapper in keyValuePair.Value)
					{
						// Names that appear in several groups are all kept. Empty names are
						// skipped.
						if (!String.IsNullOrEmpty(featureWrapper.DisplayName))
						{
							allFeatures.Add(WebUtility.HtmlEncode(featureWrapper.DisplayName));
						}
					}
				}
				if (allFeatures.Count > 0)
				{
					// Sorted with the default string comparison on the already encoded names. With
					// no names at all, the "Keine Angaben" default is returned.
					allFeatures.Sort();
					featureString = String.Join(", ", allFeatures.ToArray());
				}
			}
			return featureString;
		}
		
		
		private string GetFreetextDescription(CarContainer car)
		{
			String description = "Keine Angaben";

			// Only the Alternate and Spider origins are formatted, each with its own FormatHelper
			// converter. Other origins, or empty text, return the default text.
			if (!String.IsNullOrEmpty(car.freitext_info) && car.Origin == VehicleOrigin.Alternate)
			{
				description = FormatHelper.FormatMobileJsonStringToHtmlText(car.freitext_info);
			}
			else if (!String.IsNullOrEmpty(car.freitext_info) && car.Origin == VehicleOrigin.Spider)
			{				
				description = FormatHelper.FormatMobileLegacyXMLHtmlHybridStringToHtmlText(car.freitext_info);
			}

			return description;
		}
		
		/// <summary>
		/// marks the keywords im html template
		/// </summary>
		/// <param name="originalText">text in which the keywords are mark</param>
		/// <param name="keywords">keywords</param>
		/// <returns>html text with keywords marked</returns>
		private string MarkKeywordsInHtml(String originalText, List<string> keywords)
		{

			if (keywords == null || keywords.Count == 0)
			{
				return originalText;
			}

			// Longest keywords are searched first, so a longer term claims its span before a
			// shorter term that lies inside it. With "automatik-getriebe" and "automatik", the
			// long term marks the whole phrase and the short one is skipped there. Empty keywords
			// are left out: they would be found at every position without end.
			keywords = new List<string>(keywords.Where(x => !String.IsNullOrEmpty(x)).OrderByDescending(x => x.Length));

			// A position inside a tag (<br>) or an entity (&amp;) takes no span tag, which would
			// break the markup.
			bool IsInsideMarkup(int position) => originalText.LastIndexOf('<', position) > originalText.LastIndexOf('>', position)
				|| originalText.LastIndexOf('&', position) > originalText.LastIndexOf(';', position);

			// Each entry covers StartIndex inclusive to EndIndex exclusive in originalText.
			List<IndexModel> markedIndexes = new List<IndexModel>();
			for (int i = 0; i < keywords.Count; i++)
			{
				// Each keyword searches a copy of the text from which every hit is removed after
				// it is found. runningIndex adds back the removed length to map a hit to its
				// original position. Example: "abab" with "ab" finds 0, marks 0 to 2, leaves "ab",
				// then finds 0 again, which maps to 2.
				String textToSearchIn = originalText;

				int indexOfFoundValue;

				int runningIndex = 0;

				do
				{
					// Matching ignores case, and the marked text keeps its original casing because
					// spans are inserted around it.
					indexOfFoundValue = textToSearchIn.IndexOf(keywords[i], StringComparison.OrdinalIgnoreCase);

					if (indexOfFoundValue == -1)
						break;

					// length of the keyword to replace
					int lengthOfKeywordToReplace = (keywords[i]).Length;

					// The first and the last character of a hit are both checked, so a hit that
					// starts or ends inside a tag or an entity is not marked.
					bool shouldInserted = !IsInsideMarkup(indexOfFoundValue + runningIndex) && !IsInsideMarkup(indexOfFoundValue + runningIndex + lengthOfKeywordToReplace - 1);

					foreach (IndexModel TempIndexModel in markedIndexes)
					{
						// A hit is dropped when it overlaps a span already marked by an earlier or
						// longer keyword, so spans never overlap and tags never nest.
						if (TempIndexModel.StartIndex < indexOfFoundValue + runningIndex + lengthOfKeywordToReplace && TempIndexModel.EndIndex >= indexOfFoundValue + runningIndex)
						{
							shouldInserted = false;
							break;
						}
					}

					if (shouldInserted)
					{
						markedIndexes.Add(new IndexModel()
						{
							StartIndex = indexOfFoundValue + runningIndex,
							EndIndex = indexOfFoundValue + lengthOfKeywordToReplace + runningIndex
						});
					}

					// Moves the offset past the removed hit so the next index found in the
					// shortened copy maps back correctly.
					runningIndex += lengthOfKeywordToReplace; //We need this, so "automatik" and "automatik-getriebe" will show up and will be marked... but we still need to remove "automatik-getriebe" out of the string after marking it once... :((

					textToSearchIn = textToSearchIn.Remove(indexOfFoundValue, lengthOfKeywordToReplace);

				} while (indexOfFoundValue != -1);
			}

			// Spans are inserted from the last to the first, and within a span the end tag goes in
			// before the start tag. Each insert then shifts only text after indexes still to be
			// used. Example: "Automatik Getriebe" with "getriebe" gets </span> at 18, then the
			// opening span at 10.
			markedIndexes = markedIndexes.OrderBy(x => x.StartIndex).ToList();

			for (int i = markedIndexes.Count - 1; i >= 0; i--)
			{
				originalText = originalText.Insert(markedIndexes[i].EndIndex, MARK_TEXT_END);
				originalText = originalText.Insert(markedIndexes[i].StartIndex, MARK_TEXT_START);
			}

			return originalText;
		}

		/// <summary>
		/// add all pictures to the html template
		/// </summary>
		/// <param name="car">all car data</param>
		/// <param name="template">html template</param>
		/// <returns>the html template with added pictures</returns>
		private string AddPicturesOrPlaceholder(CarContainer car, string template)
		{
			// The first picture becomes the main image, and any placeholder image already in the
			// template is removed. With no pictures the placeholder goes into its own slot.
			if (car.picturelist.Count > 0)
			{
				template = template.Replace("<!--MainPicture-->", BuildMainImage(WebUtility.HtmlEncode(car.picturelist[0])));
				template = template.Replace(placeHolderImageHtml, "");
			}
			else
			{
				template = template.Replace("<!--PlaceholderPicture-->", placeHolderImageHtml);
			}

			// Slots Picture1 to Picture6 take list entries 1 to 6. Pictures after the seventh are
			// not shown, and each URL is HTML-encoded inside a quoted src.
			if (car.picturelist.Count > 1)
			{
				template = template.Replace("<!--Picture1-->", "<img src=\"" + WebUtility.HtmlEncode(car.picturelist[1]) + "\" >");
			}
			if (car.picturelist.Count > 2)
			{
				template = template.Replace("<!--Picture2-->", "<img src=\"" + WebUtility.HtmlEncode(car.picturelist[2]) + "\" >");
			}
			if (car.picturelist.Count > 3)
			{
				template = template.Replace("<!--Picture3-->", "<img src=\"" + WebUtility.HtmlEncode(car.picturelist[3]) + "\" >");
			}
			if (car.picturelist.Count > 4)
			{
				template = template.Replace("<!--Picture4-->", "<img src=\"" + WebUtility.HtmlEncode(car.picturelist[4]) + "\" >");
			}
			if (car.picturelist.Count > 5)
			{
				template = template.Replace("<!--Picture5-->", "<img src=\"" + WebUtility.HtmlEncode(car.picturelist[5]) + "\" >");
			}
			if (car.picturelist.Count > 6)
			{
				template = template.Replace("<!--Picture6-->", "<img src=\"" + WebUtility.HtmlEncode(car.picturelist[6]) + "\" >");
			}

			// Only one overlay is placed, in this order of priority: the BCA market, then a
			// reload, then HasChanged being false. A null or true HasChanged on a non-BCA,
			// non-reloaded vehicle gets no overlay.
			if (car.Market == VehicleMarket.BCA)
			{
				template = SetBCAVehicle(template);
			}
			else if (car.IsLoadedByReload == true)
			{
				template = SetReloadedVehicle(template);
			}
			else if (car.HasChanged.HasValue && car.HasChanged.Value == false)
			{
				template = SetNewAdvertise(template);
			}
			return template;
		}


		private List<string> GetPhonenumbers(CarContainer car)
		{
			List<string> phoneNumbers = new List<string>();
			// Returns at most two tel: links built from the first two split numbers. When
			// showMobileTelData is false the list stays empty, and UpdatePreviewForCarContainer
			// then treats the vehicle as having no phone.
			if (!String.IsNullOrEmpty(car.telefon))
			{
				List<string> phones = GetSplitedPhoneNumbers(car);

				if (phones != null && phones.Count > 0 && AppsConfig.showMobileTelData)
				{
					if (AppsConfig.showMobileTelData)
					{
						phoneNumbers.Add("<a href=\"tel:" + phones[0].Trim() + "\">" + phones[0].Trim() + "</a>");
					}
					else
					{
						phoneNumbers.Add("<a href=\"tel:" + phones[0].Trim() + "\">" + "Anbieter anrufen" + "</a>");
					}
				}

				if (phones != null && phones.Count > 1 && AppsConfig.showMobileTelData)
				{
					if (AppsConfig.showMobileTelData)
					{
						phoneNumbers.Add("<a href=\"tel:" + phones[1].Trim() + "\">" + phones[1].Trim() + "</a>");
					}
					else
					{
						phoneNumbers.Add("<a href=\"tel:" + phones[1].Trim() + "\">" + "Anbieter anrufen" + "</a>");
					}
				}
			}
			return phoneNumbers;
		}


		private List<string> GetSplitedPhoneNumbers(CarContainer car)
		{
			List<string> phone = new List<string>();

			if (!String.IsNullOrEmpty(car.telefon))
			{
				// Empty parts are dropped. Each part is trimmed of spaces and of '&' at both ends,
				// then prefixed with "+" and encoded. Example: "+49 30 1234 & +49 170 5678" gives
				// "+49 30 1234" and "+49 170 5678". A number without a plus also gets one.
				string[] phoneSplitted = car.telefon.Split(PHONE_SPLITTER.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

				for (int i = 0; i < phoneSplitted.Length; i++)
				{
					string result = phoneSplitted[i].Trim().Trim('&').Trim();
					phone.Add(WebUtility.HtmlEncode("+" + result));
				}
				return phone;
			}

			// null is returned only for an empty telefon. GetPhonenumbers checks that case before
			// calling.
			return null;
		}


		private string GetDistance(CarContainer car)
		{
			// An empty distance gives a non-breaking space entity, so the cell still has content.
			if (String.IsNullOrEmpty(car.entfernung))
				return "&nbsp;";

			if (car.entfernung.Contains(","))
			{
				// Each comma-separated part becomes its own route: link, with the ", " separator
				// inside the link text of every part but the last. Example: "12 km, 30 km" gives
				// two links, the first reading "12 km, ".
				string[] distanceSplitted = car.entfernung.Split(',');
				string result = "";

				foreach (var split in distanceSplitted)
				{
					string encodedSplit = WebUtility.HtmlEncode(split.Trim());
					result += "<a href=\"route:" + encodedSplit + "\">" + encodedSplit;

					if (split != distanceSplitted.Last())
					{
						result = result + ", </a>";
					}
					else
					{
						result = result + "</a>";
					}
				}
				return result;
			}

			string encodedDistance = WebUtility.HtmlEncode(car.entfernung.Trim());
			return "<a href=\"route:" + encodedDistance + "\">" + encodedDistance + "</a>";
		}


		private string BuildOverlayImage(string imagePath)
		{
			return BuildImageWithClass("overlayPicture", imagePath);
		}


		private string BuildMainImage(string imagePath)
		{
			return BuildImageWithClass("mainPictureImg", imagePath);
		}


		private string BuildImageWithClass(string className, string imagePath)
		{
			// The path goes into a quoted src attribute as given, so callers encode URLs
			// beforehand, as BuildMainImage's caller does.
			return String.Format("<img class=\"{0}\" src=\"{1}\" >", className, imagePath);
		}

		/// <summary>
		/// sets the "new" advertise modification datum
		/// </summary>
		/// <param name="template">html template</param>
		/// <returns>html template with set "new" advertise modification datum</returns>
		private string SetNewAdvertise(string template)
		{
			// Fills the single overlay slot with the image cached in the constructor. An empty or
			// null template is returned as it is. The reload and BCA variants below work the same
			// way.
			if (String.IsNullOrEmpty(template) == false)
			{
				template = template.Replace("<!--OverlayPicture-->", newAdvertiseImageHtml);
			}

			return template;
		}

		/// <summary>
		/// sets the reload modification datum
		/// </summary>
		/// <param name="template">html template</param>
		/// <returns>html template with set reload modification datum</returns>
		private string SetReloadedVehicle(string template)
		{
			if (String.IsNullOrEmpty(template) == false)
			{
				template = template.Replace("<!--OverlayPicture-->", reloadVehicleImageHtml);
			}

			return template;
		}

		/// <summary>
		/// sets the bca modification datum
		/// </summary>
		/// <param name="template">html template</param>
		/// <returns>html template with set bca modification datum</returns>
		private string SetBCAVehicle(string template)
		{
			if (String.IsNullOrEmpty(template) == false)
			{
				template = template.Replace("<!--OverlayPicture-->", BCAVehicleImageHtml);
			}

			return template;
		}

		/// <summary>
		/// open the different template depending on the browser version
		/// </summary>
		/// <returns>the html code for detailsview</returns>
		private string GetHtmlTemplate()
		{
			string template;

			// SystemInfo decides between the two template resources. Everything else fills
			// placeholders by name, so a marker missing from the chosen resource is simply not
			// filled.
			if (Classes.OS.SystemInfo.IsIEVersionHigher(Classes.OS.SystemInfo.IEVersion.IE_10)) // from IE_10 to support...
			{
				template = Carbon.Properties.Resources.CarTemplate;
			}
			else
			{
				template = Carbon.Properties.Resources.CarTemplateSupport;
			}

			return template;
		}

		/// <summary>
		/// marks the freetext for example the keyword 'Mercedes' want be mark in the text 'Ich habe ein tolles Mercedes Auto'
		/// </summary>
		/// <param name="checkText">text in which the keyword will be marked</param>
		/// <param name="textForMark">freetext search keyword</param>
		/// <returns>textForMark with monitored keywords</returns>
		private string MarkKeywordInHtml(string checkText, string textForMark)
		{
			string text;

			// The first match is found on lowercase copies. The original-cased text at that
			// position is then wrapped at every exact-case occurrence. Example: "Auto Haus AUTO"
			// with "auto" marks "Auto" only, not "AUTO". When both arguments are the same string,
			// the whole text is wrapped.
			string checkTextToLower = checkText.ToLower();
			string textForMarkToLower = textForMark.ToLower();

			if (checkTextToLower.Contains(textForMarkToLower))
			{
				int start = checkTextToLower.IndexOf(textForMarkToLower);
				string textToMark = checkText.Substring(start, textForMark.Length);
				text = checkText.Replace(textToMark, MARK_TEXT_START + textToMark + MARK_TEXT_END);
			}
			else
			{
				text = checkText;
			}

			return text;
		}


		/// <summary>
		/// marks important seller information
		/// </summary>
		/// <param name="vehicle"></param>
		/// <param name="sellerFilter"></param>
		/// <param name="htmlTemplate"></param>
		/// <returns></returns>
		private string MarkSellerInformations(CarContainer vehicle, SellerFilter sellerFilter, string htmlTemplate)
		{
			// False when there is no seller filter. When true, each non-empty seller field is
			// wrapped whole instead of being matched against a filter value.
			bool isCustomerIdValid = sellerFilter?.IsCustomerIdValid() ?? false;

			if (vehicle.SellerInfo != null)
			{
				string sellerName = WebUtility.HtmlEncode(vehicle.SellerInfo.Name);
				// && binds tighter than ||, so the else branch below is reached only when
				// sellerFilter is non-null with a non-empty value. Filter values are encoded first
				// so they compare against the encoded field text.
				if (AppsConfig.MarkSellerInVehicleDetails && !String.IsNullOrEmpty(sellerName) && (sellerFilter != null && !String.IsNullOrEmpty(sellerFilter.Name) || isCustomerIdValid))
				{
					if (isCustomerIdValid)
						sellerName = MarkKeywordInHtml(sellerName, sellerName);
					else
						sellerName = MarkKeywordInHtml(sellerName, WebUtility.HtmlEncode(sellerFilter.Name));
				}
				// Name and street are written only when SellerInfo exists. Otherwise their
				// placeholders stay in the template.
				htmlTemplate = htmlTemplate.Replace("<!--SellerName-->", sellerName);

				string sellerStreet = WebUtility.HtmlEncode(vehicle.SellerInfo.Street);
				if (AppsConfig.MarkSellerInVehicleDetails && !String.IsNullOrEmpty(sellerStreet) && (sellerFilter != null && !String.IsNullOrEmpty(sellerFilter.Street) || isCustomerIdValid))
				{
					if (isCustomerIdValid)
						sellerStreet = MarkKeywordInHtml(sellerStreet, sellerStreet);
					else
						sellerStreet = MarkKeywordInHtml(sellerStreet, WebUtility.HtmlEncode(sellerFilter.Street));
				}
				htmlTemplate = htmlTemplate.Replace("<!--SellerStreet-->", sellerStreet);
			}

			// Zip and city are marked the same way as name and street but are always written, even
			// without SellerInfo.
			string plz = WebUtility.HtmlEncode(vehicle.CountryAndZip);
			if (AppsConfig.MarkSellerInVehicleDetails && !String.IsNullOrEmpty(plz) && (sellerFilter != null && !String.IsNullOrEmpty(sellerFilter.Zipcode) || isCustomerIdValid))
			{
				if (isCustomerIdValid)
					plz = MarkKeywordInHtml(plz, plz);
				else
					plz = MarkKeywordInHtml(plz, WebUtility.HtmlEncode(sellerFilter.Zipcode));
			}

			string city = WebUtility.HtmlEncode(vehicle.ort);
			if (AppsConfig.MarkSellerInVehicleDetails && !String.IsNullOrEmpty(city) && (sellerFilter != null && !String.IsNullOrEmpty(sellerFilter.City) || isCustomerIdValid))
			{
				if (isCustomerIdValid)
					city = MarkKeywordInHtml(city, city);
				else
					city = MarkKeywordInHtml(city, WebUtility.HtmlEncode(sellerFilter.City));
			}

			// Trim removes the joining space when one part is empty. For example, an empty zip
			// with city "Berlin" gives "Berlin".
			string cityWithZip = plz + " " + city;
			htmlTemplate = htmlTemplate.Replace("<!--City-->", cityWithZip.Trim());

			return htmlTemplate;
		}
	}
}
