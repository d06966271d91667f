/*
 * Holds an inspector help message, and a context menu action clears Locked.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour 
{		
	public bool Locked;
	public string Title, HelpText;		
	public int MsgType;

	[ContextMenu("Unlock editing")]
	void Unlock()
	{
		Locked = false;
	}	
}
