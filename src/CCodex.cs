/*
 * Maps a letter to a number through one of several fixed letter tables, chosen by an enum value.
 * Each enum value keys one char array, and CharToInt scans that array for the letter and returns
 * its 1-based position. CMessage calls it once per character of a message.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CCodex
{

	public enum ECodexType
	{
		eCODI_ALPHA,
		eCODI_BRAVO,
		eCODI_CHARLIE,
		eCODI_DELTA,
		eCODI_ANNA,
		eCODI_BORIS,
		eCODI_VASILI,
		eCODI_DMITRY
	};

	/// <summary>
	/// Each entry is a lookup table read only by CharToInt; the number a letter maps to is its
	/// array index plus one, so reordering an array changes every encoded value for that table.
	/// </summary>
	private static Dictionary<ECodexType, char[]> m_Codex =
		new Dictionary<ECodexType, char[]>
		{
			{ ECodexType.eCODI_ALPHA, new char [] { 'j','c','k','g','a','o','l','b','t','h','i','m','f','n','d','u','v','p','w','x','y','e','r','s','z','q' } },
			{ ECodexType.eCODI_BRAVO, new char [] { 'm','c','z','r','u','s','l','q','w','n','j','t','e','a','v','g','h','o','i','b','x','d','y','f','p','k' } },
			{ ECodexType.eCODI_CHARLIE, new char [] { 'z','i','n','g','m','u','b','o','y','v','q','k','w','j','e','l','a','c','s','d','x','p','t','r','h','f' } },
			{ ECodexType.eCODI_DELTA, new char [] { 'o','p','k','h','v','f','d','s','c','m','x','y','q','j','i','w','b','g','z','l','e','r','a','t','n','u' } },
			{ ECodexType.eCODI_ANNA, new char [] { 'o','e','d','m','w','z','q','s','h','p','j','f','b','c','u','y','k','i','r','n','a','t','x','l','v','g' } },
			{ ECodexType.eCODI_BORIS, new char [] { 'k','o','z','b','g','e','r','v','a','c','j','p','i','w','y','u','d','h','n','t','l','m','s','x','f','q' } },
			{ ECodexType.eCODI_VASILI, new char [] { 'e','c','l','z','i','d','w','g','q','f','h','o','s','x','m','r','p','j','u','v','a','y','t','n','k','b' } },
			{ ECodexType.eCODI_DMITRY, new char [] { 'n','y','k','e','d','q','v','r','p','l','j','s','i','a','h','c','g','z','f','b','x','u','o','m','t','w' } }	
		};

	/// <summary>
	/// Does a linear search of the chosen table and returns idx + 1. A letter at index 0 gives 1. A
	/// character absent from the table, such as a space, a digit or an uppercase letter, lets the
	/// loop run to the end and returns the table's length plus one.
	/// </summary>
	public static int CharToInt(ECodexType codexType, char input)
	{
		char[] cur = m_Codex[codexType];
		int idx = 0;

		for (; idx < cur.Length; ++idx)
		{
			if (cur[idx] == input)
			{
				break;
			}
		}

		return idx + 1;
	}
}
