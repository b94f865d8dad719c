/*
 * Callback that returns a new IJsonWrapper node whenever one is requested.
 */
namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory();
}
