namespace Assets.GameToolBox.GameUtilities.Pooling.api
{
    /// <summary>
    /// An object that is told when it goes back into its pool.
    /// </summary>
    public interface IPoolable
    {
        void BeforePool();
    }
}
