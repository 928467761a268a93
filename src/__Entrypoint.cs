/// <summary>
/// Starts the runtime host with an app name, then runs Program.Main.
/// </summary>
internal class __Entrypoint
{
    public static void Main()
    {
        UnoRuntime.AppHost.Main("MiveLix");
        Program.Main();
    }
}
