/// <summary>
/// Mouth shapes for BMonkeyFace.
/// </summary>
public enum MouthType
{
	SMILE,
	WRY
}
