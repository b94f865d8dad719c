/*
 * Asks for a rating list, optionally for one region, and turns the raw response into
 * PlayerGameData entries on first read. CreateLoader keeps a reference to the loader, so
 * RatingList can read its RawData.
 */
namespace Rambo.Server
{
    using System;
    using System.Collections.Generic;
    using JsonFx.Json;
    using Elravan.Network;
    using Elravan.Server;
    using Rambo.Social;

    public class RatingRequest : HttpRequest
    {
        public RatingRequest(string region = null)
            : base(UrlType.Rating, "Rating request")
        {
            _region = region;
        }

        /// <summary>
        /// The first read parses and caches the list. If Deserialize throws, Error is raised, null
        /// is returned and the next read tries again. If the loop throws, the partly filled list
        /// stays cached.
        /// </summary>
        public List<PlayerGameData> RatingList
        {
            get
            {
                if (_rating != null)
                {
                    return _rating;
                }

                try
                {
                    var res = JsonReader.Deserialize<PlayerInfoResult[]>(_loader.RawData);
                    _rating = new List<PlayerGameData>();
                    foreach (var playerData in res)
                    {
                        // Each entry is built with an empty string as its first argument.
                        _rating.Add(new PlayerGameData(string.Empty, playerData));
                    }
                }
                catch (Exception)
                {
                    if (Error != null)
                    {
                        Error(this);
                    }
                }

                return _rating;
            }
        }

        private readonly string _region;

        private List<PlayerGameData> _rating;

        private RequestLoader _loader;

        protected override RequestLoader CreateLoader()
        {
            _loader = base.CreateLoader();
            return _loader;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            var list = new List<IHttpField>();
            // The region field is sent only when a region was given.
            if (_region != null)
            {
                list.Add(new HttpVariable("region", _region));
            }

            return list;
        }
    }
}
