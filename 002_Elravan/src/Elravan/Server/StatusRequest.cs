/*
 * Requests the Status endpoint, adding no form fields of its own.
 */
using Elravan.Network;

namespace Elravan.Server
{
	public class StatusRequest : HttpRequest
	{
		public StatusRequest() : base(UrlType.Status, "status")
		{

		}
	}
}
