static class Program
{
    [System.STAThread]
    static void Main()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        AppContext.MainForm = new FifaJiekaByToken.Main();
        System.Windows.Forms.Application.Run(AppContext.MainForm);
    }
}
