namespace Elravan.SharedLogic
{
	/// <summary>
	/// Results the server computed for the client ("services"): added as JSON, stored into the
	/// state by a command, then marked used one by one.
	/// </summary>
	public interface IServices
	{
		void AddServices(string servicesJson);

		void StoreServices();

		void UseServiceResult(string id);
	}
}
