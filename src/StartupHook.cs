internal class StartupHook : ha
{
    public StartupHook()
    {
        new RecordProcessor().Execute5(new object[] { this }, 1165842);
    }
}
