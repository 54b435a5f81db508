/// <summary>
/// Types exposing Fork, which returns a value of type T.
/// </summary>
interface IForkable<T> {
    T Fork();
}
