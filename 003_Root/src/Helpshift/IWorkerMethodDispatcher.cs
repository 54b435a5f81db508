/*
 * Dispatch contract taking a method identifier, an API name and untyped arguments.
 */
namespace Helpshift
{
	public interface IWorkerMethodDispatcher
	{
		void resolveAndCallApi(string methodIdentifier, string api, object[] args);
	}
}
