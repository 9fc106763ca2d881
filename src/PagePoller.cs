/*
 * Starts a background thread that sleeps half a second per pass while the running flag is set;
 * Stop clears the flag.
 */
using PuppeteerSharp;
using System.Threading;

public class PagePoller
{
    private bool running;

    public void Begin(IPage page, PageContext context)
    {
        running = true;
        Thread pollThread = new Thread(Poll);
        pollThread.Start();
    }

    public void Stop()
    {
        running = false;
    }

    private void Poll()
    {
        while (running)
        {
            Thread.Sleep(500);
        }
    }
}
