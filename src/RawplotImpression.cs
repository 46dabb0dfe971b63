/// <summary>
/// On receiving a valid definition, passes it to Rawplot.Track, then destroys this component.
/// </summary>
public class RawplotImpression : RawPlotBehaviour
{
	protected override void OnGotValidDefintion()
	{
		base.OnGotValidDefintion();
		Rawplot.Track(base.definition);
		UnityEngine.Object.Destroy(this);
	}
}
