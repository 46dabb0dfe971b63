/// <summary>
/// AI difficulty, in the order that AILevel's integer cast uses: 0 is TRAINING and 3 is HARD.
/// </summary>
public enum AIIntelligence
{
	TRAINING,
	EASY,
	MEDIUM,
	HARD
}
