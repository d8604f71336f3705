using MobileLookupData;
using MobileLookupData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Carbon.Debugging.Analyzes
{
  /// <summary>
  /// Represents a TimeStamped Json result from autotrader with an adId.
  /// Intended use is to check new features or lost fetaures in a given json.
  /// </summary>
  public class TimeStampedJsonAd
  {
    public TimeStampedJsonAd(DateTime timeStamp, String json)
    {
      TimeStamp = timeStamp;
      // TimeStamp is fixed after construction, while Json can be replaced later.
      Json = json;
    }

    /// <summary>
    /// The date from when the stored json was requested.
    /// </summary>
    public DateTime TimeStamp { get; private set; }

    /// <summary>
    /// The stored autotrader json.
    /// </summary>
    public String Json { get; set; }
  }

  public class ChangedMobileFeature : MobileFeature
  {
    /// <summary>
    /// Both attribute names are optional and stay null when omitted.
    /// </summary>
    public ChangedMobileFeature(String displayValue, Boolean hasOldFeature, String attributeName = null, String depricatedFeatureAttributeName = null)
      : base(displayValue, attributeName)
    {
      HasOldFeature = hasOldFeature;
      DepricatedFeatureAttributeName = depricatedFeatureAttributeName;
    }

    /// <summary>
    /// If there is an old attribute it does not has a attributeF value.
    /// </summary>
    public String DepricatedFeatureAttributeName { get; set; }

    public Boolean HasOldFeature { get; set; }
  }

  public class FeatureCondition
  {
    public FeatureCondition(String description)
    {
      Description = description;
      // Every condition starts as None until a caller assigns another value.
      Condition = FeatureConditions.None;
    }

    public String Description { get; set; }

    public FeatureConditions Condition { get; set; }
  }

  /// <summary>
  /// Represents a ad from a car website.
  /// </summary>
  public class MobileAd
  {
    public MobileAd(String json, VehicleClasses vehicleClass, DateTime foundDate, String adId, String detailPageUrl)
    {
      Json = json;
      VehicleClass = vehicleClass;
      FoundDate = foundDate;
      AdId = adId;
      DetailPageUrl = detailPageUrl;
      // All five lists start empty, so a freshly created ad reports no changes.
      NewFeatures = new List<MobileFeature>();
      ChangedFeatures = new List<ChangedMobileFeature>();
      NewAttributes = new List<MobileAttribute>();
      ExtendedAttributes = new List<MobileAttribute>();
      OldFeatures = new List<MobileAttribute>();
    }

    /// <summary>
    /// Determines if this ad has any changed Features or New Attributes that should be investigated.
    /// </summary>
    /// <returns></returns>
    public Boolean HasAnyChangesOrNewAttributes()
    {
      // OldFeatures is not checked, so an ad with only old features returns false.
      return ChangedFeatures.Any()
          || NewFeatures.Any()
          || NewAttributes.Any()
          || ExtendedAttributes.Any()
          ;
    }

    public String Json { get; set; }
    public VehicleClasses VehicleClass { get; set; }
    public DateTime FoundDate { get; set; }
    public String AdId { get; set; }
    public String DetailPageUrl { get; set; }

    /// <summary>
    /// Only NewAttributes is scanned and the last match wins; returns an empty string when none is
    /// named trimLine.
    /// </summary>
    public String GetTrimLine()
    {
      var trimline = String.Empty;
      foreach (var feature in NewAttributes)
        if (feature.AttributeName == "trimLine")
          trimline = feature.AttributeValue;
      return trimline;
    }

    /// <summary>
    /// Same rule as GetTrimLine: last "modelRange" entry in NewAttributes, or an empty string.
    /// </summary>
    public String GetModelRange()
    {
      var modelRange = String.Empty;
      foreach (var feature in NewAttributes)
        if (feature.AttributeName == "modelRange")
          modelRange = feature.AttributeValue;
      return modelRange;
    }

    public List<MobileFeature> NewFeatures { get; set; }
    public List<ChangedMobileFeature> ChangedFeatures { get; set; }
    public List<MobileAttribute> NewAttributes { get; set; }
    public List<MobileAttribute> ExtendedAttributes { get; set; }
    public List<MobileAttribute> OldFeatures { get; set; }
  }

  /// <summary>
  /// Represents an attribute from the Autotrader Api.
  /// </summary>
  public class MobileAttribute
  {
    public MobileAttribute(String attributeName, String attributeValue)
    {
      AttributeName = attributeName;
      AttributeValue = attributeValue;
    }

    public String AttributeName { get; set; }

    public String AttributeValue { get; set; }

    /// <summary>
    /// Creates a string that defines this attribute.
    /// </summary>
    public String GetFormattedAttributeNameAndValueText()
    {
      // The value comes first and the name follows in parentheses; value Sport with name trimLine
      // gives "Sport" ("trimLine").
      return String.Format("\"{0}\" (\"{1}\")", AttributeValue, AttributeName);
    }
  }
}
