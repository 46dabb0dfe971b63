/*
 * Writes a whole number into a tk2d text label and calls Commit so the shown text is rebuilt.
 */
using UnityEngine;

public class UICurrencyText : MonoBehaviour
{
	public tk2dTextMesh label;
	
	public void UpdateValue(int value)
	{
		label.text = value.ToString();
		label.Commit();
	}
}
