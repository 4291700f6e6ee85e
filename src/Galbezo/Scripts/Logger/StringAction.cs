namespace Galbezo.Scripts.Logger
{
    /// <summary>
    /// A log argument whose text is built by a call, for values that are costly to turn into text.
    /// </summary>
    public delegate string StringAction();
}
