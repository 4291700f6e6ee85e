/// <summary>
/// A bool held by reference, so a coroutine can set it for its caller.
/// </summary>
public class BoolObject
{
    public bool Value { get; set; }
}
