/*
 * Asks for the users in a tournament's rating by sending the tournament id and the current session
 * id. The reply is read by a JsonLoader of string arrays.
 */
namespace Rambo.Server
{
    using System.Collections.Generic;
    using Elravan.Common;
    using Elravan.Network;
    using Elravan.Server;

    public class TournamentRatingRequest : HttpRequest
    {
        public TournamentRatingRequest(string tournamentId)
            : base(UrlType.TournamentRating, "Tournament rating request")
        {
            _tournamentId = tournamentId;
            // The session id is taken when the request is built, not when it is sent.
            _sessionId = UncaughtExceptionManager.CurrentSessionInfo.SessionId;
        }

        public string[] Users
        {
            // Caches the first non-null Data. While Data is null, each read fetches it again.
            get { return _rating ?? (_rating = (_request as JsonLoader<string[]>).Data); }
        }

        private readonly string _tournamentId;
        private readonly string _sessionId;

        private string[] _rating;

        protected override RequestLoader CreateLoader()
        {
            var stringLoader = new JsonLoader<string[]>(_debugInfo, PrintLoadedData);
            return stringLoader;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            var fields = new List<IHttpField>();
            fields.Add(new HttpVariable("tournamentId", _tournamentId));
            fields.Add(new HttpVariable("sessionId", _sessionId));
            return fields;
        }
    }
}
