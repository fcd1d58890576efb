using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sanford.Multimedia.Midi;
using Xunit;

namespace PlayerCore.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void LoadPicksTheCoreByExtensionAndGivesTheLengthAndAnUnknownExtensionEndsInAMessageBox()
        {
            Ui.Run(async () =>
            {
                // The order of this list is fixed by the test.
                Assert.Equal(new[] { ".mid", ".midi", ".kar", ".wav", ".mp3", ".ogg", ".flac" }, MultiPlayerCore.SupportedExtensions);
                using (MultiPlayerCore player = new MultiPlayerCore())
                {
                    List<string> types = new List<string>();
                    List<IPlayerCore> oldCores = new List<IPlayerCore>();
                    player.FileTypeChanged += (sender, e) => types.Add(e.Text);
                    player.InternalPlayerCoreChanged += (sender, e) => oldCores.Add(e.OldPlayerCore);

                    // The upper-case extension is matched too and reported in lower case.
                    Assert.Equal(1.5, await Ui.Load(player, Media.Song(".KAR")), 3);
                    Assert.NotNull(player.LyricManager);
                    Assert.Equal(0.25, await Ui.Load(player, Media.Wav(0.25)), 3);
                    Assert.Null(player.LyricManager);
                    Assert.Equal(new[] { ".kar", ".wav" }, types);
                    // The first core change has no earlier core to report.
                    Assert.Null(oldCores[0]);
                    // The core replaced by the wav core is the MIDI core, the one with lyrics.
                    Assert.NotNull(oldCores[1].LyricManager);

                    List<string> boxes = new List<string>();
                    // A WinForms timer ticks on the loop thread, also inside the modal loop of a
                    // message box, so it can close the box.
                    Timer closer = new Timer { Interval = 100 };
                    closer.Tick += (sender, e) =>
                    {
                        // OpenForms is copied first because closing a form changes the collection.
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            boxes.Add(form.GetType().Name);
                            form.Close();
                        }
                    };
                    closer.Start();
                    player.LoadAsync(new FileInfo("song.txt"));
                    // The unknown extension shows its box before LoadAsync returns, so no wait is
                    // needed.
                    Assert.Contains(boxes, name => name.Contains("MessageBox"));
                    // An unknown extension raises no FileTypeChanged.
                    Assert.Equal(2, types.Count);

                    // A damaged file is shown in a message box and leaves the player not ready.
                    foreach (string extension in new[] { ".mid", ".wav" })
                    {
                        string damaged = Path.Combine(Path.GetTempPath(), "damaged" + extension);
                        File.WriteAllText(damaged, "not a song");
                        boxes.Clear();
                        player.LoadAsync(new FileInfo(damaged));
                        // A damaged file's box comes later, so the test waits for it.
                        await Ui.Until(() => boxes.Any(name => name.Contains("MessageBox")));
                        Assert.False(player.ReadyToStart);
                    }
                    closer.Stop();
                }
            });
        }

        [Fact]
        public void TrackDurationHelperGivesAMidiFilesLengthInSecondsAndNoneForAMissingFile()
        {
            Ui.Run(async () =>
            {
                TrackDurationHelper helper = new TrackDurationHelper();
                System.TimeSpan? duration = null;
                helper.GetDurationCompleted += d => duration = d;
                helper.GetDurationOfFileAsync(Path.Combine(Path.GetTempPath(), "missing.mid"));
                await Task.Delay(300);
                // A missing file raises no GetDurationCompleted.
                Assert.Null(duration);
                helper.GetDurationOfFileAsync(Media.Song(".mid"));
                await Ui.Until(() => duration != null);
                Assert.Equal(1.5, duration.Value.TotalSeconds, 3);
            });
        }

        [Fact]
        public void DisposeReleasesBothCoresAndTheDevice()
        {
            Ui.Run(async () =>
            {
                MultiPlayerCore player = new MultiPlayerCore();
                // The constructor has already opened the device.
                OutputDevice device = OutputDevice.LastOpened;
                await Ui.Load(player, Media.Song());
                player.Play();
                await Ui.Load(player, Media.Wav(0.3));
                bool completed = false;
                player.CurrentTrackCompleted += (sender, e) => completed = true;
                player.Play();
                player.Dispose();
                Assert.True(device.IsClosed);
                // The 0.3 s wav would have ended in this time if disposing had not stopped it.
                await Task.Delay(600);
                Assert.False(completed);
            });
        }
    }
}
