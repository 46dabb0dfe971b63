/*
 * On Start, looks definitionName up in the game settings. Only if it is found does it call
 * OnGotValidDefintion, so subclasses can use the filled definition.
 */
using UnityEngine;

public class RawPlotBehaviour : MonoBehaviour
{
	public string definitionName = string.Empty;

	protected RawplotItem definition = new RawplotItem();

	void Start()
	{
		if(GameSettings.instance.definition.GetRawplotItem(ref definition, definitionName))
		{
			OnGotValidDefintion();
		}
	}

	protected virtual void OnGotValidDefintion()
	{
	}
}
