/*
 * Builds the extra parameters attached to a payment. GetParams takes the product id from its first
 * argument, gathers player, referrer, price, offer and A/B values into one map, and returns that
 * map serialized as JSON under the single key "stats". The player-derived getters read _logic.Data
 * and fall back to 0 or an empty string when it is null. Price and currency come from the payment
 * manager's in-app item list, and the USD price comes from the product value defs. The offer and
 * algorithm ids come from the active offers, by matching offer packs whose tier equals the
 * product's value id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Payments;
using Elravan.Server;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Mellano
{
    public class PaymentParamsProvider : IAdditionalParamsProvider
    {
        readonly ISharedLogic _logic;
        readonly TimeProvider _timeProvider;
        readonly PaymentManager _payments;
        

        public PaymentParamsProvider(PaymentManager payments, ISharedLogic logic)
        {
            _payments = payments;
            _logic = logic;
            // The time provider is taken from the logic once, at construction, and is used both
            // for the timestamp and for finding active offers.
            _timeProvider = _logic.TimeProvider;
        }

        /// <summary>
        /// args must contain at least one element; a first argument that is not a string gives a
        /// null productId.
        /// </summary>
        public Dictionary<string, string> GetParams(params object[] args)
        {
            string productId = args[0] as string;

            var purchaseStats = new Dictionary<string, object>();

            purchaseStats["realBuyCount"] = GetBuyCount();
            purchaseStats["timestamp"] = GetTimestamp();
            purchaseStats["timezone"] = GetTimezone();
            purchaseStats["distinctId"] = GetDistinctId();
            purchaseStats["price"] = GetPrice(productId);
            purchaseStats["currency"] = GetCurrency(productId);
            purchaseStats["offerId"] = GetOfferId(productId);
            purchaseStats["algorithmId"] = GetAlgorithmId(productId);
            purchaseStats["usdPrice"] = GetUsdPrice(productId);
            purchaseStats["userLevel"] = GetUserLevel();
            purchaseStats["country"] = GetUserCountry();
            purchaseStats["userRating"] = GetUserRating();
            purchaseStats["sessionNum"] = GetSessionNum();
            purchaseStats["referrerType"] = GetReferrerType();
            purchaseStats["referrerSource"] = GetReferrerSource();
            purchaseStats["referrerCampaign"] = GetReferrerCampaign();
            purchaseStats["hqLevel"] = GetHqLevel();
            purchaseStats["abCode"] = MellanoStats.GetAbCode();
            purchaseStats["abGroup"] = MellanoStats.GetAbGroups();

            Dictionary<string, string> paramsRun = new Dictionary<string, string>();
            // The caller receives a one-entry dictionary; every value above is nested inside the
            // JSON string rather than sent as its own parameter.
            paramsRun.Add("stats", JsonWriter.Serialize(purchaseStats));

            return paramsRun;
        }

        int GetHqLevel()
        {
            if (_logic.Data == null)
            {
                return 0;
            }

            var hq = 0;
            // TryGetValue sets hq to 0 when the key is missing; the stored level is zero-based, so
            // a missing key gives 1 and a stored 4 gives 5.
            _logic.Data.self.levels.TryGetValue("headquarters", out hq);

            return hq + 1;
        }

        string GetUserCountry()
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            return _logic.Data.self.player.region ?? string.Empty;
        }

        string GetReferrerType()
        {
            // Always the same constant; the source and campaign below come from the player data
            // fields for that referrer.
            return "appsflyer";
        }

        string GetReferrerSource()
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            return _logic.Data.self.appsFlyerSource ?? string.Empty;
        }

        string GetReferrerCampaign()
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            return _logic.Data.self.appsFlyerCampaign ?? string.Empty;
        }

        int GetSessionNum()
        {
            if (_logic.Data == null)
            {
                return 0;
            }

            return _logic.Data.self.sessionNumber ?? 0;
        }

        int GetUserRating()
        {
            if (_logic.Data == null)
            {
                return 0;
            }

            return _logic.Data.self.player.rating ?? 0;
        }

        int GetUserLevel()
        {
            if (_logic.Data == null)
            {
                return 0;
            }

            var exp = _logic.Data.self.player.exp ?? 0;
            // The level is derived from experience through the shared queries and made one-based,
            // like the other levels here.
            return (int) _logic.Queries.GetLevel(exp) + 1;
        }

        int GetBuyCount()
        {
            if (_logic.Data == null)
            {
                return 0;
            }

            return _logic.Data.self.counterIapPurchased ?? 0;
        }

        string GetTimestamp()
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            // Like most getters here, this returns empty before data is loaded, even though the
            // time itself comes from the time provider.
            return _timeProvider.GetTime().ToString();
        }

        string GetTimezone()
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            // tzOffset is divided by 3600000, the number of milliseconds in an hour, so an offset
            // of 7200000 is reported as 2.
            return (_logic.Data.self.tzOffset / 3600000).ToString() ?? string.Empty;
        }

        string GetDistinctId()
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            return _logic.Data.self.mellanoDistinctId ?? string.Empty;
        }

        string GetPrice(string productId)
        {
            var item = GetItem(productId);
            // Empty when the payment manager lists no item with this product id.
            return item != null ? item.Price.ToString() : string.Empty;
        }

        string GetCurrency(string productId)
        {
            var item = GetItem(productId);
            return item != null ? item.Currency : string.Empty;
        }

        public string GetOfferId(string productId)
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            // When no product def has this key, the default pair yields a null value id.
            var productValueId =
                _logic.Defs.products.FirstOrDefault(kvp => kvp.Key == productId)
                    .Value;


            var time = _timeProvider.GetTime();
            
            // The active local offer is searched first; the global offer is consulted only when
            // the local one is absent or has no matching pack.
            var offerId =
                    GetOfferId(_logic.Queries.GetActiveLocalOffer(time), productValueId) ??
                         GetOfferId(_logic.Queries.GetActiveGlobalOffer(time), productValueId);

            return offerId ?? string.Empty;
        }

        public string GetAlgorithmId(string productId)
        {
            if (_logic.Data == null)
            {
                return string.Empty;
            }

            var productValueId =
                _logic.Defs.products.FirstOrDefault(kvp => kvp.Key == productId)
                    .Value;

           
            var time = _timeProvider.GetTime();
            var localOffer = _logic.Queries.GetActiveLocalOffer(time);

            // Without an active local offer no algorithm id is reported, even if a global offer
            // matches.
            if (localOffer == null)
            {
                return string.Empty;
            }

            
            // The algorithm list is read as parallel to the local offer's packs: a pack's index
            // selects its algorithm id.
            var localOfferAlgorithms = _logic.Data.self.offers.local.algorithms;

            if (localOfferAlgorithms == null || localOfferAlgorithms.Length == 0)
            {
                return string.Empty;
            }

            var offerId = GetOfferId(localOffer, productValueId);

            if (offerId == null)
            {
                return string.Empty;
            }

            // E.g. packs [a, b, c] with matching pack b give index 1 and return algorithms[1]; an
            // algorithm list of length 1 would instead give an empty string.
            var indexInOferPacks = new List<string>(localOffer.packs).IndexOf(offerId);

            if (indexInOferPacks == -1 || localOfferAlgorithms.Length <= indexInOferPacks)
            {
                return string.Empty;
            }

            return localOfferAlgorithms[indexInOferPacks];
        }

        string GetUsdPrice(string productId)
        {
            var productValueId =
                _logic.Defs.products.FirstOrDefault(kvp => kvp.Key == productId)
                    .Value;

            // Unlike the other getters this one does not check for loaded data; an unknown product
            // id gives an empty string.
            if (productValueId == null || !_logic.Defs.productValues.ContainsKey(productValueId))
            {
                return string.Empty;
            }

            // A def that is present but has no usdPrice also gives an empty string.
            return _logic.Defs.productValues[productValueId].usdPrice ?? string.Empty;
        }

        InAppItem GetItem(string productId)
        {
            // The first in-app item whose ProductId matches, or null if none does.
            return _payments.InAppItems.FirstOrDefault(i => i.ProductId == productId);
        }

        string GetOfferId(OfferData offer, string productValueId)
        {
            if (offer == null)
            {
                return null;
            }

            // Packs are checked in the offer's order, and the first whose def tier equals the
            // product value id is returned as the offer id; null means no offer or no match.
            foreach (var pack in offer.packs)
            {
                var tier = _logic.Defs.offerPacks[pack].tier;

                if (tier == productValueId)
                {
                    return pack;
                }
            }

            return null;
        }
    }
}
