/*
 * Builds a request's UTF-8 JSON payload by wrapping the JsonFx-serialized body in an outer object.
 * That object's single key is the request name, looked up through MellanoRequestClassAttribute for
 * the runtime type. Each new instance gets a fresh GUID as its request id.
 */
using System;
using System.Text;
using JsonFx.Json;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo.Mellano
{
    public class BaseMellanoRequest
    {
        public BaseMellanoRequest()
        {
            AppId = "YOUR_APP_ID";
            Debug = true;
            RequestId = Guid.NewGuid().ToString();
        }

        [JsonName("request_id")]
        public string RequestId { get; private set; }

        [JsonName("app_id")]
        public string AppId { get; private set; }

        [JsonName("debug")]
        public bool Debug { get; private set; }

        /// <summary>
        /// The output has the shape {"name": body} with line breaks between the parts. Subclasses
        /// change only the inner part, by overriding GetBody.
        /// </summary>
        public byte[] Serialize()
        {
            string body = GetBody();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("{");
            stringBuilder.Append("\"");
            stringBuilder.Append(MellanoRequestClassAttribute.GetRequestName(GetType()));
            stringBuilder.Append("\":");
            stringBuilder.AppendLine(body);
            stringBuilder.AppendLine("}");
            return Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        protected virtual string GetBody()
        {
            return JsonWriter.Serialize(this);
        }
    }
}
