// Stand-in for the Arabic fixer (ArabicSupport.ArabicFixer), written from the game's calls: it
// shapes Arabic text for a text mesh that neither joins nor orders it. Each letter takes its
// isolated, initial, medial or final form (Arabic Presentation Forms-B) by its neighbours, lam
// before alef becomes the lam-alef ligature, and the line is reversed for left-to-right display,
// with runs of Latin letters and digits kept in reading order.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		const char Hamza = '\u0621';
		const char Lam = '\u0644';
		const string Alefs = "\u0622\u0623\u0625\u0627";
		// Letters that join only to the letter before them.
		const string RightJoining = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";
		static readonly Dictionary<char, int> forms = Forms();

		// The presentation forms follow the letters' order: hamza has one form, the right-joining
		// letters two (isolated, final), the others four (isolated, final, initial, medial).
		static Dictionary<char, int> Forms()
		{
			var table = new Dictionary<char, int>();
			int next = 0xFE80;
			for (char c = Hamza; c <= '\u064A'; c++)
			{
				if (c <= '\u063A' || c >= '\u0641')
				{
					table[c] = next;
					next += c == Hamza ? 1 : RightJoining.IndexOf(c) >= 0 ? 2 : 4;
				}
			}
			return table;
		}

		public static string Fix(string str)
		{
			return Fix(str, false, false);
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			if (str == null || !str.Any(forms.ContainsKey))
			{
				return str;
			}
			return string.Join("\n", str.Split('\n').Select(line => FixLine(line, showTashkeel, useHinduNumbers)));
		}

		static bool JoinsNext(char c)
		{
			return forms.ContainsKey(c) && c != Hamza && RightJoining.IndexOf(c) < 0;
		}

		static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
		{
			// Each unit is a letter with the tashkeel marks that follow it.
			var units = new List<StringBuilder>();
			foreach (char c in line)
			{
				if (c >= '\u064B' && c <= '\u0652' && units.Count > 0)
				{
					if (showTashkeel)
					{
						units[units.Count - 1].Append(c);
					}
				}
				else
				{
					units.Add(new StringBuilder().Append(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c));
				}
			}
			List<char> letters = units.Select(u => u[0]).ToList();
			for (int i = 0; i < units.Count; i++)
			{
				char c = letters[i];
				if (!forms.ContainsKey(c))
				{
					continue;
				}
				bool joinsBefore = c != Hamza && i > 0 && JoinsNext(letters[i - 1]);
				char next = i + 1 < units.Count ? letters[i + 1] : ' ';
				if (c == Lam && Alefs.IndexOf(next) >= 0)
				{
					units[i][0] = (char)(0xFEF5 + 2 * Alefs.IndexOf(next) + (joinsBefore ? 1 : 0));
					units[i].Append(units[i + 1].ToString(1, units[i + 1].Length - 1));
					units.RemoveAt(i + 1);
					letters.RemoveAt(i + 1);
					letters[i] = Alefs[3];
					continue;
				}
				bool joinsAfter = JoinsNext(c) && forms.ContainsKey(next) && next != Hamza;
				units[i][0] = (char)(forms[c] + (joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0)));
			}
			// Reversed for left-to-right display; Latin letters and digits keep their reading order.
			var tokens = new List<string>();
			bool lastReadsLeftToRight = false;
			foreach (string unit in units.Select(u => u.ToString()))
			{
				bool readsLeftToRight = unit.Length == 1 && (char.IsAsciiLetterOrDigit(unit[0]) || (unit[0] >= '\u0660' && unit[0] <= '\u0669'));
				if (readsLeftToRight && lastReadsLeftToRight)
				{
					tokens[tokens.Count - 1] += unit;
				}
				else
				{
					tokens.Add(unit);
				}
				lastReadsLeftToRight = readsLeftToRight;
			}
			tokens.Reverse();
			return string.Concat(tokens);
		}
	}
}
