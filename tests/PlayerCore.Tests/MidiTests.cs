/*
 * Drives a MultiPlayerCore through MIDI and karaoke files written by Media, and checks its state,
 * its events and the channel messages that reach the output device. Each test runs on the shared
 * message loop through Ui.RunWithPlayer and loads a file with Ui.Load, which waits for the file to
 * be ready before the test acts. To check messages, a test notes the count of the last opened
 * device's Sent list before an action and then reads what came after it through SentSince.
 * Progress values are compared as percents of the file's length.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PlayerCore.Managers;
using Sanford.Multimedia.Midi;
using Xunit;

namespace PlayerCore.Tests
{
    public class MidiTests
    {
        /// <summary>
        /// Gives a copy of the messages the device sent after the first count of them. The copy is
        /// taken under a lock on the Sent list, and ToList makes it, so later sends do not change
        /// the result.
        /// </summary>
        private static List<ChannelMessage> SentSince(OutputDevice device, int count)
        {
            lock (device.Sent)
                return device.Sent.Skip(count).ToList();
        }

        [Fact]
        public void PlayPausesResumesWhereItPausedStopsAndCompletes()
        {
            Ui.RunWithPlayer(async player =>
            {
                await Ui.Load(player, Media.Song());
                List<double> progress = new List<double>();
                int completed = 0;
                player.TrackProgressChanged += p => progress.Add(p);
                player.CurrentTrackCompleted += (sender, e) => completed++;

                player.Play();
                // Waits until progress passes 20 percent, so the pause lands partway into the file
                // and not at its start.
                await Ui.Until(() => progress.Count > 0 && progress.Last() > 20);
                player.Pause();
                double paused = progress.Last();
                int count = progress.Count;
                await Task.Delay(300);
                Assert.Equal(PlayerState.Paused, player.State);
                // The count is unchanged after the 300 ms delay, which shows that a paused player
                // reports no progress.
                Assert.Equal(count, progress.Count);

                player.Play();
                await Ui.Until(() => progress.Count > count);
                // Resuming continues from the pause point, so the next report lies between that
                // point and 20 above it.
                Assert.InRange(progress[count], paused, paused + 20);

                player.FullStop();
                Assert.Equal(PlayerState.Stopped, player.State);
                count = progress.Count;
                player.Play();
                await Ui.Until(() => progress.Count > count);
                // After FullStop, Play starts over, so its first report falls below the point
                // where the earlier pause happened.
                Assert.True(progress[count] < paused);

                // Until waits for exactly 1. A completion raised by Pause or FullStop would make
                // the count pass 1, and the wait would then time out.
                await Ui.Until(() => completed == 1);
                Assert.Equal(PlayerState.Stopped, player.State);
                // The last report is above 80, which shows that playback went near the end before
                // it completed.
                Assert.True(progress.Last() > 80);
            });
        }

        [Fact]
        public void PlayIsIgnoredBeforeTheFileIsReady()
        {
            Ui.RunWithPlayer(async player =>
            {
                string song = Media.Song();
                await Ui.Load(player, song);
                // The Sent count is taken after the first load, so only messages caused by the
                // reload and the early Play are examined.
                OutputDevice device = OutputDevice.LastOpened;
                int sent = device.Sent.Count;
                // The load is not awaited here, so Play comes before the file is ready and must
                // lead to no NoteOn within 200 ms.
                player.LoadAsync(new System.IO.FileInfo(song));
                player.Play();
                await Task.Delay(200);
                Assert.DoesNotContain(SentSince(device, sent), m => m.Command == ChannelCommand.NoteOn);
            });
        }

        [Fact]
        public void SeekChasesProgramsAndControllersWithoutFeedingThePianoAndHoldsPast100AtTheEnd()
        {
            Ui.RunWithPlayer(async player =>
            {
                await Ui.Load(player, Media.Song());
                OutputDevice device = OutputDevice.LastOpened;
                List<ChannelMessage> piano = new List<ChannelMessage>();
                List<double> progress = new List<double>();
                bool completed = false;
                player.PianoManager.MessageSent += (sender, e) => piano.Add(e.Message);
                player.TrackProgressChanged += p => progress.Add(p);
                player.CurrentTrackCompleted += (sender, e) => completed = true;

                player.Play();
                await Ui.Until(() => progress.Count > 0);
                int sent = device.Sent.Count;
                // Seeking to 75 percent resends the state in effect at that point: program 40 on
                // channel 0, program 0 on channel 1, and controller 11 at 100, all from the Notes
                // tracks.
                player.MoveToPosition(75);
                List<ChannelMessage> chased = SentSince(device, sent);
                Assert.Contains(chased, m => m.Command == ChannelCommand.ProgramChange && m.MidiChannel == 0 && m.Data1 == 40);
                Assert.Contains(chased, m => m.Command == ChannelCommand.ProgramChange && m.MidiChannel == 1 && m.Data1 == 0);
                Assert.Contains(chased, m => m.Command == ChannelCommand.Controller && m.Data1 == 11 && m.Data2 == 100);
                // Exactly two program changes reach the piano in all, so the program changes that
                // the seek sends to the device add none there.
                Assert.Equal(2, piano.Count(m => m.Command == ChannelCommand.ProgramChange));
                int count = progress.Count;
                await Ui.Until(() => progress.Count > count);
                // The first report after the seek is at or past 75.
                Assert.True(progress[count] >= 75);

                // A position far beyond 100 percent must still end the track and raise
                // CurrentTrackCompleted within 500 ms.
                player.MoveToPosition(1e9);
                await Ui.Until(() => completed, 500);
            });
        }

        [Fact]
        public void ForcedVolumeGoesToAllChannelsWithholdsTheFilesVolumeAndRestoresItWhenUnforced()
        {
            Ui.RunWithPlayer(async player =>
            {
                await Ui.Load(player, Media.Song());
                OutputDevice device = OutputDevice.LastOpened;
                IVolumeManager volume = player.VolumeManager;
                int sent = device.Sent.Count;
                volume.ForceVolume = true;
                volume.VolumePercentage = 50;
                // Turning ForceVolume on sends one message for each of the 16 channels. Skip(16)
                // drops those messages, so only the 16 sent for 50 percent remain.
                List<ChannelMessage> forced = SentSince(device, sent).Skip(16).ToList();
                Assert.Equal(Enumerable.Range(0, 16), forced.Select(m => m.MidiChannel));
                // Each remaining message must be controller 11 on its own channel with value 64.
                // The expression Command | MidiChannel rebuilds the status byte so it can be
                // compared with 0xB0 | channel.
                Assert.All(forced, m => Assert.Equal(new[] { 0xB0 | m.MidiChannel, 11, 64 }, new[] { (int)m.Command | m.MidiChannel, m.Data1, m.Data2 }));

                sent = device.Sent.Count;
                player.Play();
                await Ui.Until(() => SentSince(device, sent).Any(m => m.Command == ChannelCommand.NoteOn));
                // While the volume is forced, the file's own controller 11 value of 100 must not
                // go out.
                Assert.DoesNotContain(SentSince(device, sent), m => m.Command == ChannelCommand.Controller && m.Data2 == 100);

                sent = device.Sent.Count;
                volume.ForceVolume = false;
                List<ChannelMessage> restored = SentSince(device, sent).Where(m => m.Command == ChannelCommand.Controller).ToList();
                // Unforcing sends back the file's last values: 100 on channels 0 and 1, which the
                // song's note tracks set, and 127 on every channel from 2 up.
                Assert.Equal(new[] { 100, 100 }, restored.Where(m => m.MidiChannel < 2).Select(m => m.Data2));
                Assert.All(restored.Where(m => m.MidiChannel >= 2), m => Assert.Equal(127, m.Data2));

                volume.Reset();
                sent = device.Sent.Count;
                volume.ForceVolume = true;
                // After Reset, forcing again sends 127 on all 16 channels, not the 64 set earlier.
                Assert.Equal(Enumerable.Repeat(127, 16), SentSince(device, sent).Select(m => m.Data2));
            });
        }

        [Fact]
        public void TempoPercentScalesTheFilesTempoAlsoAfterItsTempoChangeAndTakes0As1()
        {
            Ui.RunWithPlayer(async player =>
            {
                // At normal tempo the song's length is 1.5 s, compared to three decimal places.
                Assert.Equal(1.5, await Ui.Load(player, Media.Song()), 3);
                player.TempoManager.TempoPercent = 0;
                // Setting 0 reads back as 1.
                Assert.Equal(1, player.TempoManager.TempoPercent);

                player.TempoManager.TempoPercent = 200;
                // At 200 percent the 1.5 s song should take about 0.75 s. If only the first tempo
                // were scaled, the run would take 0.25 + 1.0 = 1.25 s, which is outside the range.
                Assert.InRange(await Ui.PlayToEnd(player), 0.6, 1.05);
            });
        }

        [Fact]
        public void LyricsOfTheLyricTrackAreListedAndSyncedAsTheyAreSung()
        {
            Ui.RunWithPlayer(async player =>
            {
                await Ui.Load(player, Media.Song());
                List<Lyric> sung = new List<Lyric>();
                player.LyricManager.LyricSyncGot += lyric => sung.Add(lyric);
                await Ui.PlayToEnd(player);

                LyricManager lyrics = player.LyricManager;
                // Track 3, the Words track, is chosen as the lyric track.
                Assert.Equal(3, lyrics.LyricTrackNum);
                Assert.Equal(new[] { "Hel", "lo ", "wor", "ld ", "sing ", "a ", "song ", "to", "day" }, lyrics.AllLyrics.Select(l => l.Text));
                // A leading backslash marks a new block and a slash marks a new line. The marks
                // are stripped from Text.
                Assert.Equal(new[] { "Hel", "song " }, lyrics.AllLyrics.Where(l => l.NewBlock).Select(l => l.Text));
                Assert.Equal(new[] { "wor", "sing ", "day" }, lyrics.AllLyrics.Where(l => l.NewLine).Select(l => l.Text));
                // Sync events whose text starts with @ are left out. The rest must match AllLyrics
                // in id, in text and in order.
                Assert.Equal(lyrics.AllLyrics.Select(l => l.Id), sung.Where(l => !l.Text.StartsWith("@")).Select(l => l.Id));
                Assert.Equal(lyrics.AllLyrics.Select(l => l.Text), sung.Where(l => !l.Text.StartsWith("@")).Select(l => l.Text));
            });
        }

        [Fact]
        public void PageBreaksBecomeLineBreaksWhenTheyOutnumberThemAndALyricTrackNeedsMoreThan10MetaEvents()
        {
            Ui.RunWithPlayer(async player =>
            {
                byte[] notes = Media.Notes("Piano", 0, 0, 4, 96);
                // Three of the texts carry a backslash, one of them after a leading space, and one
                // carries a slash, so backslashes outnumber slashes.
                string[] texts = { "\\a", "\\b", " \\c", "/d", "e", "f", "g", "h", "i", "j" };
                // The note track is track 0, so the Words track, with its name event and ten lyric
                // events, is track 1.
                await Ui.Load(player, Media.Midi(".mid", notes, Media.Track(new[] { Media.Meta(0, 3, "Words") }.Concat(texts.Select(t => Media.Meta(10, 5, t))).ToArray())));
                Assert.Equal(1, player.LyricManager.LyricTrackNum);
                // With backslashes in the majority, they and the slash all become line breaks. The
                // space before the backslash in " \c" does not appear in the text.
                Assert.Equal(new[] { "a", "b", "c", "d" }, player.LyricManager.AllLyrics.Where(l => l.NewLine).Select(l => l.Text));
                Assert.DoesNotContain(player.LyricManager.AllLyrics, l => l.NewBlock);

                // Leaving out the first lyric leaves nine lyric events. No lyric track is then
                // chosen, and AllLyrics is null.
                await Ui.Load(player, Media.Midi(".mid", notes, Media.Track(new[] { Media.Meta(0, 3, "Words") }.Concat(texts.Skip(1).Select(t => Media.Meta(10, 5, t))).ToArray())));
                Assert.Equal(-1, player.LyricManager.LyricTrackNum);
                Assert.Null(player.LyricManager.AllLyrics);
            });
        }

        [Fact]
        public void TracksAreNamedWithTheirInstrumentAndAMutedTracksNotesGoOutAsNoteOffs()
        {
            Ui.RunWithPlayer(async player =>
            {
                await Ui.Load(player, Media.Song());
                OutputDevice device = OutputDevice.LastOpened;
                ChannelManager channels = player.ChannelManager;
                channels.Reset();
                List<TrackNameEventArgs> names = new List<TrackNameEventArgs>();
                channels.TrackNameChanged += (sender, e) => names.Add(e);
                // Track 2 is the Piano track, whose notes use MIDI channel 1. Track 1, Basse, on
                // channel 0, stays active.
                channels.SetChannelActivated(2, false);
                int sent = device.Sent.Count;
                await Ui.PlayToEnd(player);

                // Each name pairs the track name with the instrument of the track's program, 40
                // and 0 here. Distinct folds repeated events into one.
                Assert.Equal(new[] { "1 Basse Basse Fretless", "2 Piano Grand piano accoustique" },
                    names.Where(n => n.TrackId == 1 || n.TrackId == 2).Select(n => n.TrackId + " " + n.Name + " " + n.InstrumentName).Distinct());
                Assert.Equal("Basse", channels.GetTrackName(1));
                Assert.Equal("Basse Fretless", channels.GetTrackInstrument(1));
                List<ChannelMessage> played = SentSince(device, sent);
                // Basse plays all 10 of its notes as NoteOns on channel 0.
                Assert.Equal(10, played.Count(m => m.Command == ChannelCommand.NoteOn && m.MidiChannel == 0));
                Assert.DoesNotContain(played, m => m.Command == ChannelCommand.NoteOn && m.MidiChannel == 1);
                // The muted Piano track's 20 NoteOns go out as NoteOffs alongside its own 20
                // NoteOffs, which makes 40 NoteOffs and no NoteOn on channel 1.
                Assert.Equal(40, played.Count(m => m.Command == ChannelCommand.NoteOff && m.MidiChannel == 1));
            });
        }

        [Fact]
        public void ThePianoGetsEachChannelMessagePlayed()
        {
            Ui.RunWithPlayer(async player =>
            {
                await Ui.Load(player, Media.Song());
                OutputDevice device = OutputDevice.LastOpened;
                List<ChannelMessage> piano = new List<ChannelMessage>();
                player.PianoManager.MessageSent += (sender, e) => piano.Add(e.Message);
                int sent = device.Sent.Count;
                await Ui.PlayToEnd(player);

                // There are 30 notes in all, 10 from Basse and 20 from Piano, and each has one
                // NoteOff.
                Assert.Equal(30, piano.Count(m => m.Command == ChannelCommand.NoteOn));
                Assert.Equal(30, piano.Count(m => m.Command == ChannelCommand.NoteOff));
                Assert.Equal(new[] { 40, 0 }, piano.Where(m => m.Command == ChannelCommand.ProgramChange).Select(m => m.Data1));
                // The piano gets every message the device got during playback except controllers,
                // in the same order.
                Assert.Equal(SentSince(device, sent).Where(m => m.Command != ChannelCommand.Controller), piano);
            });
        }
    }
}
