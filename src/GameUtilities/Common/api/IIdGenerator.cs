namespace GameUtilities.Common.api
{
    /// <summary>
    /// Generates ids of the type <typeparamref name="T"/>.
    /// </summary>
    public interface IIdGenerator<T>
    {
        T GenerateId();
    }
}
