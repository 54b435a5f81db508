/*
 * Types exposing a UnityRootProduct through a read-only RootProduct property.
 */
namespace Root.UnityRootProductUtility {
	public interface IUnityRootProduct {
		UnityRootProduct RootProduct { get; }
	}
}
