/*
 * Drives a MultiPlayerCore through silent wav files written by Media.Wav, on the shared Ui loop,
 * and checks its state, its progress in percent and its completion events. The seconds passed to
 * Media.Wav come back as the length that Ui.Load returns, and the elapsed time from PlayToEnd
 * shows the effect of tempo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace PlayerCore.Tests
{
    public class SoundTests
    {
        [Fact]
        public void PlayPausesResumesSeeksStopsAndCompletesOnceAndPlayAfterTheEndStartsAgain()
        {
            Ui.RunWithPlayer(async player =>
            {
                Assert.Equal(1.0, await Ui.Load(player, Media.Wav(1.0)), 3);
                List<double> progress = new List<double>();
                int completed = 0;
                player.TrackProgressChanged += p => progress.Add(p);
                player.CurrentTrackCompleted += (sender, e) => completed++;

                player.Play();
                // Waits until progress passes 10 percent before pausing, so the pause falls
                // partway through the sound.
                await Ui.Until(() => progress.Count > 0 && progress.Last() > 10);
                player.Pause();
                double paused = progress.Last();
                int count = progress.Count;
                await Task.Delay(300);
                Assert.Equal(PlayerState.Paused, player.State);
                player.Play();
                await Ui.Until(() => progress.Count > count);
                Assert.InRange(progress[count], paused, paused + 20);

                player.MoveToPosition(70);
                count = progress.Count;
                await Ui.Until(() => progress.Count > count);
                // After a seek to 70, the first report lies between 70 and 90.
                Assert.InRange(progress[count], 70, 90);
                await Ui.Until(() => completed == 1);
                Assert.Equal(PlayerState.Stopped, player.State);

                player.Play();
                await Task.Delay(200);
                // Play after the end starts the sound again, and a FullStop 200 ms into it must
                // raise no completion, so the count is still 1 a second later.
                player.FullStop();
                Assert.Equal(PlayerState.Stopped, player.State);
                await Task.Delay(1000);
                Assert.Equal(1, completed);
                player.Play();
                await Ui.Until(() => completed == 2, 2000);
                await Task.Delay(200);
                // A full play completes a second time within 2 s, and the count is still 2 after
                // another 200 ms, so one run raises exactly one completion.
                Assert.Equal(2, completed);

                // A new load stops the old sound's progress, and Play waits for the new sound.
                player.Play();
                await Task.Delay(200);
                count = progress.Count;
                player.LoadAsync(new System.IO.FileInfo(Media.Wav(1.0)));
                player.Play();
                await Task.Delay(500);
                Assert.Equal(count, progress.Count);
            });
        }

        [Fact]
        public void VolumeIsHeldBetween0And100AndATempoSetBeforeLoadingHoldsForTheNewSound()
        {
            Ui.RunWithPlayer(async player =>
            {
                await Ui.Load(player, Media.Wav(0.5));
                player.VolumeManager.VolumePercentage = 30;
                Assert.Equal(30, player.VolumeManager.VolumePercentage, 3);
                player.VolumeManager.VolumePercentage = 150;
                // Values above 100 read back as 100, and values below 0 read back as 0.
                Assert.Equal(100, player.VolumeManager.VolumePercentage, 3);
                player.VolumeManager.VolumePercentage = -20;
                Assert.Equal(0, player.VolumeManager.VolumePercentage, 3);

                // A tempo set before the load holds for the new sound, so at 50 percent the 0.5 s
                // sound should last about 1 s.
                player.TempoManager.TempoPercent = 50;
                await Ui.Load(player, Media.Wav(0.5));
                Assert.InRange(await Ui.PlayToEnd(player), 0.9, 1.3);
            });
        }
    }
}
