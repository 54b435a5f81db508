/*
 * Callback contract: implementers receive a single onDexLoaded notification.
 */
namespace Helpshift
{
	public interface IDexLoaderListener
	{
		void onDexLoaded();
	}
}
