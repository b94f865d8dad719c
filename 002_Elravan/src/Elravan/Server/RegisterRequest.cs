/*
 * Sends the key and signature to the Register endpoint and exposes the parsed reply as an
 * AuthResult through a JSON loader created on demand.
 */
using Elravan.Network;
using Elravan.Server.Result;
using Elravan.SharedLogic;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Server
{
	public class RegisterRequest : HttpRequest
	{
		private JsonLoader<AuthResult> _loader;

		private readonly string _key;

		private readonly string _sig;

        private readonly bool _isTester;

		public RegisterRequest(string key, string sig, bool isTester = false)
            : base(UrlType.Register, "Register request")
        {
            _key = key;
            _sig = sig;
            _isTester = isTester;
        }

        /// <summary>
        /// _loader is assigned only in CreateLoader, so reading Result before that throws.
        /// </summary>
        public AuthResult Result { get => _loader.Data; }

		protected override RequestLoader CreateLoader()
		{
			_loader = new JsonLoader<AuthResult>(_debugInfo, PrintLoadedData);
			return _loader;
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			var requestForm = new List<IHttpField>
			{
				new HttpVariable("key", _key),
				new HttpVariable("sig", _sig)
			};

            // The tester field is added only when true, and bool.ToString sends it as "True".
            if (_isTester)
                requestForm.Add(new HttpVariable("tester", _isTester.ToString()));

            return requestForm;
		}
	}
}
