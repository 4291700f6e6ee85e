/// <summary>
/// Cast power levels the bot compares against; NONE is the power that
/// BotLogicService.GetCastPower answers when no spell matches.
/// </summary>
public static class OperationPower
{
    public const int NONE = 0;
}
