// Stand-in for the Rawplot analytics server: logs each tracked item's ids and parameters.
using UnityEngine;

public class Rawplot
{
	public static void Track(RawplotItem item)
	{
		Debug.Log("Rawplot.Track campaign " + item.campaignID + " interaction " + item.interactionID
			+ " params " + string.Join(",", item.stringParamOne, item.stringParamTwo, item.stringParamThree, item.stringParamFour, item.stringParamFive,
			item.intParamOne, item.intParamTwo, item.intParamThree, item.intParamFour) + " url " + item.url);
	}
}
