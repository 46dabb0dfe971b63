// Stand-in for the 2D Toolkit text mesh: keeps its text and logs it when committed.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;

	public void Commit()
	{
		Debug.Log(name + ": " + text);
	}
}
