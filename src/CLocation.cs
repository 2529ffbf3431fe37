/// <summary>
/// Holds the data of one numbers station. The constructor sets its location, frequency and codex
/// type once, and the getters return them. A message, null until SetMessage is called, can be
/// replaced at any time. LocationEnumToString strips the "eLOC_" prefix and lowers the case, which
/// gives the names of the station objects.
/// </summary>
public class CLocation
{
	public enum ELocation
	{
		eLOC_ANKARA,
		eLOC_ATHENS,
		eLOC_BERLIN,
		eLOC_HAVANA,
		eLOC_LONDON,
		eLOC_MOSCOW,
		eLOC_PARIS,
		eLOC_WASHINGTON
	};

	public enum ELocationState
	{
		eLOCS_AVAILABLE
	};

	private ELocation m_locationId;
	private int m_frequency;
	private CCodex.ECodexType m_codexType;
	private CMessage m_message;

	public CLocation(ELocation locationId, int frequency, CCodex.ECodexType codexType, ELocationState state)
	{
		m_locationId = locationId;
		m_frequency = frequency;
		m_codexType = codexType;
	}

	public ELocation GetLocationId()
	{
		return m_locationId;
	}

	public int GetFrequency()
	{
		return m_frequency;
	}

	public CCodex.ECodexType GetCodexType()
	{
		return m_codexType;
	}

	// The message the station broadcasts; null when it has none.
	public CMessage GetMessage()
	{
		return m_message;
	}

	public void SetMessage(CMessage message)
	{
		m_message = message;
	}

	// The city's name in lower case: eLOC_HAVANA gives "havana".
	public static string LocationEnumToString(ELocation location)
	{
		return location.ToString().Substring("eLOC_".Length).ToLower();
	}
}
