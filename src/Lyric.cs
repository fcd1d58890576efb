using System;
using Sanford.Multimedia.Midi;

namespace PlayerCore
{
	/// <summary>
	/// Represent all the information that correspond to a lyric text.
	/// </summary>
	public class Lyric
	{
		string text;
		bool newLine;
		bool newBlock;
		int id;
		int trackNum;

		private Lyric(MetaMessage midiMessage)
		{
			id = midiMessage.Id;
			trackNum = midiMessage.TrackNumber;

			// Leading spaces are stripped only to find the '/' or '\' marker; unmarked text keeps
			// its spaces.
			string trimmedText = midiMessage.Text.TrimStart(' ');

			if (trimmedText.StartsWith("/"))
			{
				newLine = true;
				newBlock = false;
				text = trimmedText.Substring(1);
			}
			else
				if (trimmedText.StartsWith("\\"))
				{
					newLine = false;
					newBlock = true;
					text = trimmedText.Substring(1);
				}
				else
				{
					newBlock = false;
					newLine = false;
					text = midiMessage.Text;
				}
		}

		/// <summary>
		/// Returns null for meta messages that are not text types, and callers must check for that.
		/// </summary>
		public static Lyric CreateLyric(MetaMessage midiMessage)
		{
			if (MetaTextBuilder.IsTextType(midiMessage.MetaType))
				return new Lyric(midiMessage);

			return null;
		}

		public static Lyric CreateLyric(String text)
		{
			return new Lyric(text);
		}

		/// <summary>
		/// Unlike the message constructor, this one does not trim leading spaces before the marker
		/// test, and the lyric id and track number stay 0.
		/// </summary>
		private Lyric(String text)
		{
			if (text.StartsWith("/"))
			{
				newLine = true;
				newBlock = false;
				this.text = text.Substring(1);
			}
			else
				if (text.StartsWith("\\"))
				{
					newLine = false;
					newBlock = true;
					this.text = text.Substring(1);
				}
				else
				{
					newBlock = false;
					newLine = false;
					this.text = text;
				}
		}

		public int Id { get { return id; } }

		public string Text { get { return text; } }

		/// <summary>
		/// This happens when the lyric text starts with '/',
		/// meaning it needs a new line before it.
		/// </summary>
		public bool NewLine { get { return newLine; } }

		/// <summary>
		/// This happens when the lyric text starts with '\',
		/// meaning it needs a new page before it.
		/// </summary>
		public bool NewBlock { get { return newBlock; } }

		public int TrackNumber { get { return trackNum; } }

		/// <summary>
		/// Turns a page break into a line break; a lyric that only has a line break is left
		/// unchanged.
		/// </summary>
		public void ChangeIntoSmallJump()
		{
			if (NewBlock)
			{
				newBlock = false;
				newLine = true;
			}
		}

	}
}
