namespace ZaltaVex.AppDom.v5
{
    /// <summary>
    /// Lists the two actions, Disable and Hide, that can be applied to a filtered command.
    /// </summary>
    public enum CommandFilterAction
    { 
        Disable, 
        Hide 
    }
}
