/*
 * Plays one file to its end from the console, with a Windows Forms message loop on the main thread
 * where posted callbacks run. The synchronization context is set before the player is made. Once
 * loading starts, Application.Run waits; the ready handler prints the length and lyrics and starts
 * playback, and the completion handler disposes the player and ends the loop.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PlayerCore;

namespace PlayFile
{
    /// <summary>
    /// Plays the file given on the command line to its end, printing its length, its lyrics as
    /// they are sung and the completion.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            MultiPlayerCore player = new MultiPlayerCore();
            player.IsReadyToStart += seconds =>
            {
                Console.WriteLine("Length: {0:0.00} s", seconds);
                if (player.LyricManager != null && player.LyricManager.AllLyrics != null)
                {
                    Console.Write("Lyrics:");
                    // NewBlock wins over NewLine, so the start of a block gets a blank line before
                    // it.
                    foreach (Lyric lyric in player.LyricManager.AllLyrics)
                        Console.Write((lyric.NewBlock ? "\n\n" : lyric.NewLine ? "\n" : "") + lyric.Text);
                    Console.WriteLine();
                    player.LyricManager.LyricSyncGot += lyric => Console.WriteLine("Sung: " + lyric.Text);
                }
                player.Play();
            };
            player.CurrentTrackCompleted += (sender, e) =>
            {
                Console.WriteLine("Completed");
                player.Dispose();
                Application.ExitThread();
            };
            // With no argument, args[0] throws IndexOutOfRangeException before the loop starts.
            player.LoadAsync(new FileInfo(args[0]));
            Application.Run();
        }
    }
}
