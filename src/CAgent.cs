/*
 * Holds a name given at construction and returns it unchanged from GetName.
 */
using UnityEngine;

public class CAgent
{
	private string m_name;

	public CAgent(string name)
	{
		m_name = name;
	}

	public string GetName()
	{
		return m_name;
	}
}
