/*
 * Stores a message between two locations and encodes it at construction into one number per
 * character, using the chosen codex table. Lowercasing comes first because the codex tables hold
 * only lowercase letters.
 */
using System.Linq;

public class CMessage
{
	private CLocation.ELocation m_fromLoc;
	private CLocation.ELocation m_toLoc;
	private CCodex.ECodexType m_codexType;
	
	public string m_sMessage;
	private int[] m_iMessage;

	public CMessage(CLocation.ELocation from, CLocation.ELocation to, CCodex.ECodexType codexType, string message)
	{
		m_fromLoc = from;
		m_toLoc = to;
		m_codexType = codexType;
		m_sMessage = message.ToLower();
		ConvertMessageToNumbers();
	}

	private void ConvertMessageToNumbers()
	{
		m_iMessage = new int[m_sMessage.Length];

		for (int i = 0; i < m_sMessage.Length; i++)
		{
			m_iMessage[i] = CCodex.CharToInt(m_codexType, m_sMessage[i]);
		}
	}

	/// <summary>
	/// An empty message yields a one-element array holding 0 rather than an empty array, so callers
	/// always receive at least one entry.
	/// </summary>
	public int[] GetMessageAsNumbers()
	{
		if (m_iMessage.Length > 0)
		{
			return m_iMessage;
		}
		else
		{
			return new int[] { default(int) };
		}
	}
}
