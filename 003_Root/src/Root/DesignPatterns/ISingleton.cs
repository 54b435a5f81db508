/*
 * Contract for singletons that can be torn down on demand through ForceDestroy.
 */
namespace Root.DesignPatterns {
	public interface ISingleton {
		void ForceDestroy();
	}
}
