/*
 * Finds the track of a MIDI sequence that most likely holds lyrics and builds Lyric objects from
 * its meta events. GetTrackWithLyrics picks a track index by counting meta events. GetLyrics reads
 * the given track and filters the texts, and when block breaks outnumber line breaks it turns
 * every lyric into a small jump.
 */
using System;
using Sanford.Multimedia.Midi;
using System.Collections.ObjectModel;

namespace PlayerCore
{
    public class LyricHelper
    {
        public static Collection<Lyric> GetLyrics(Sequence sequence, int numLyricTrack)
        {
            if (sequence == null)
                throw new LEQTICException("Sequence non chargée", sequence);

            Collection<Lyric> col = new Collection<Lyric>();

            //le premier evenement d'une piste de lyrics est "un nom de lyrics" (meta message)
            Track lyricTrack = sequence[numLyricTrack];

            // Starting at 1 skips the first event whatever it is, so a track of a single event
            // yields an empty collection.
            for (int i = 1; i < lyricTrack.Count; i++)
            {
                MidiEvent eachEvent = lyricTrack.GetMidiEvent(i);

                if (eachEvent.MidiMessage.MessageType == MessageType.Meta)
                {
                    string text = (eachEvent.MidiMessage as MetaMessage).Text;
                    // Texts starting with @ are skipped, and a null from Lyric.CreateLyric is
                    // dropped instead of added.
                    if (!text.StartsWith("@")) //copyright, authors, language..
                    {
                        Lyric l = Lyric.CreateLyric(eachEvent.MidiMessage as MetaMessage);
                        if (l != null)
                            col.Add(l);
                    }
                }
            }

            if(!AllowBigJump(new ReadOnlyCollection<Lyric>(col)))
            {
                ChangeBigJumpIntoSmall(col);
            }
            return col;
        }

        public static int GetTrackWithLyrics(Sequence sequence)
        {
            // Every meta event counts, not only lyric text. Unless some track has more than 10 of
            // them, the result is -1, and that includes an empty sequence.
            int maxMetaTrack = 0;
            int maxMetaCount = 0;
            for (int i = 0; i < sequence.Count; i++)
            {
                Track t = sequence[i];

                int ct = 0;

                for (int index = 0; index < t.Count; index++)
                {
                    MidiEvent eachEvent = t.GetMidiEvent(index);

                    if (eachEvent.MidiMessage.MessageType == MessageType.Meta)
                        ct++;
                }

                // Strict greater-than keeps the earliest track on a tie: two tracks with 12 meta
                // events each give the lower index.
                if (ct > maxMetaCount)
                {
                    maxMetaCount = ct;
                    maxMetaTrack = i;
                }

            }

            //on tolere pas moins de 10 lyrics
            if (maxMetaCount > 10)
                return maxMetaTrack;
            else
                return -1;
        }

        private static bool AllowBigJump(ReadOnlyCollection<Lyric> lyrics)
        {
            int numNewLine = 0;
            int numBigJump = 0;

            foreach (Lyric l in lyrics)
            {
                // A lyric that is both NewBlock and NewLine counts only as a big jump. Example: 5
                // block starts and 2 line starts give 5 <= 2 false, so every lyric is converted.
                // An empty list gives 0 <= 0, which is true.
                if (l.NewBlock)
                    numBigJump++;
                else if (l.NewLine)
                    numNewLine++;
            }

            return numBigJump <= numNewLine;
        }

        private static void ChangeBigJumpIntoSmall(Collection<Lyric> lyrics)
        {
            foreach (Lyric l in lyrics)
            {
                l.ChangeIntoSmallJump();
            }
        }
    }
}
