/*
 * Stores exchange parameters in one list per VehicleMarket, all created up front. Every read and
 * write takes a lock on the dictionary, so callers on several threads see consistent lists.
 */
using System.Collections.Generic;
using Carbon.ExchangeInterfaces.Base.Parameter;
using MobileLookupData.Enums;

namespace Carbon.Storage
{
  public class SpiderExchangeParameterRepository
  {
    Dictionary<VehicleMarket, List<SpiderExchangeParameter>> ParameterDictionary;

    public SpiderExchangeParameterRepository()
    {
      ParameterDictionary = new Dictionary<VehicleMarket, List<SpiderExchangeParameter>>();

      // Creates a list for every value of the enum, so TryGetValue fails only for a market value
      // outside the enum.
      foreach (VehicleMarket exchange in System.Enum.GetValues(typeof (VehicleMarket)))
      {
        ParameterDictionary.Add(exchange, new List<SpiderExchangeParameter>());
      }
    }

    public void Add(VehicleMarket exchange, SpiderExchangeParameter parameter)
    {
      Add(exchange, parameter, false);
    }

    public void AddOnlyWhenLimitNotReached(VehicleMarket exchange, SpiderExchangeParameter parameter)
    {
      Add(exchange, parameter, true);
    }

    public List<SpiderExchangeParameter> GetValue(VehicleMarket market)
    {
      List<SpiderExchangeParameter> result = null; 

      lock (ParameterDictionary)
      {
        List<SpiderExchangeParameter> orignalResult;

        if (ParameterDictionary.TryGetValue(market, out orignalResult))
        {
          // Returns a copy made under the lock, so the caller can iterate while other threads add
          // or clear; a market with no list gives null.
          result = new List<SpiderExchangeParameter>(orignalResult);
        }
      }
      return result;
    }

    public void Clear(VehicleMarket market)
    {
      lock (ParameterDictionary)
      {
        List<SpiderExchangeParameter> parameters;

        if (ParameterDictionary.TryGetValue(market, out parameters))
        {
          // Empties the list but keeps the market's entry, so later Adds still work.
          parameters.Clear();
        }
      }
    }

    void Add(VehicleMarket exchange, SpiderExchangeParameter parameter, bool considerLimit)
    {
      lock (ParameterDictionary)
      {
        List<SpiderExchangeParameter> parameters;

        if (ParameterDictionary.TryGetValue(exchange, out parameters))
        {
          // With the limit applied, a fourth parameter is dropped without notice: counts of 0, 1
          // and 2 accept a parameter, and a count of 3 rejects it.
          if (!considerLimit || parameters.Count < 3)
          {
            parameters.Add(parameter);
          }
        }
      }
    }
  }
}
