// Stand-in for Xamarin.Mac's AppKit.NSSpellChecker: this machine has no system spell checker, so the shared checker is
// reported as not existing; the one handed out has no dictionary: it finds no misspelling and no guess, and keeps the
// words learned and ignored.
using System;
using System.Collections.Generic;
using System.Globalization;
using Foundation;

namespace AppKit
{
	public class NSSpellChecker : NSObject
	{
		static NSSpellChecker shared;
		readonly HashSet<string> learnedWords = new HashSet<string> ();
		readonly HashSet<string> ignoredWords = new HashSet<string> ();

		public static bool SharedSpellCheckerExists => false;

		public static NSSpellChecker SharedSpellChecker => shared ??= new NSSpellChecker ();

		public string Language => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

		public NSRange CheckSpelling (string stringToCheck, nint startingOffset)
		{
			return new NSRange (NSRange.NotFound, 0);
		}

		public string[] GuessesForWordRange (NSRange range, string text, string language, nint spellDocumentTag)
		{
			return Array.Empty<string> ();
		}

		public void IgnoreWord (string wordToIgnore, nint tag)
		{
			ignoredWords.Add (wordToIgnore);
		}

		public void LearnWord (string word)
		{
			learnedWords.Add (word);
		}
	}
}
