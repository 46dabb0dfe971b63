/// <summary>
/// Eye shapes for BMonkeyFace.
/// </summary>
public enum EyeType
{
	DEFAULT,
	ANGRY_THIN
}
